/*
 * Builds the selected road from persistent segment clones and keeps it endless by recycling
 * segments as the player passes triggers. InitRoad picks the road from saved data or
 * Common.gameRoad, destroys clones of the other roads, reuses or instantiates this road's clone
 * and lays out its five segments along z; Start then shows only the first. RoadMove triggers send
 * RoadHandlerDisable, which moves the passed segment past the farthest one and hides all but the
 * next, and then RoadRenderHandler, which shows that next one. State shared across these is the
 * slot fields, offset and length, which only grows.
 */
using UnityEngine;

public class RoadHandler : MonoBehaviour {


    /// <summary>
    /// Prefabs for roads 0 to 3 in this order; InitRoad instantiates one only when no clone of that
    /// road already exists in the scene.
    /// </summary>
    public GameObject roadSnow;
    public GameObject roadDoomsDay;
    public GameObject roadWorld;
    public GameObject roadNewYear;

    /// <summary>
    /// Five segment slots filled by InitRoad from children of roadObject. Their names do not
    /// describe the roads: which child each slot holds depends on Common.gameRoad, desert is left
    /// unassigned for roads 2 and 3, and grass is left unassigned for roads 0 and 1.
    /// </summary>
    private Transform seaRoadTransform;
    private Transform bridgeRoadTransform;
    private Transform desertRoadTransform;
    private Transform tunnelRoadTransform;
    private Transform flowerRoadTransform;
    private Transform grassRoadTransform;

    /// <summary>
    /// Set until the first call to RoadHandlerDisable, which clears it without moving or hiding
    /// anything.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// Z distance between consecutive segments and the step each recycle adds to length; InitRoad
    /// sets it to 640 for road 2 and 704 otherwise.
    /// </summary>
    private int offset;
    /// <summary>
    /// Z position of the farthest segment: four times offset after layout, then raised by offset
    /// each time a segment is recycled.
    /// </summary>
    private int length;

    /// <summary>
    /// Root of the selected road, either a clone kept from an earlier scene or one instantiated by
    /// InitRoad.
    /// </summary>
    private GameObject roadObject;

    /// <summary>
    /// Source of the saved currentRoad choice; created on first use in InitRoad.
    /// </summary>
    private DataHandler dataHandler;

	void Awake () 
    {
        
	}
	
	/// <summary>
	/// InitRoad has to run first because it fills the slot fields and the layout the switch below
	/// relies on. Each branch leaves only the first-placed segment rendered (the sea slot, or the
	/// bridge slot for road 1) and hides the other four assigned slots; a road value outside 0 to 3
	/// changes nothing here.
	/// </summary>
	void Start () {

        InitRoad();

        switch(Common.gameRoad)
        {
            case 0:
                RoadTransformStatus(seaRoadTransform, true);
                RoadTransformStatus(bridgeRoadTransform, false);
                RoadTransformStatus(desertRoadTransform, false);
                RoadTransformStatus(tunnelRoadTransform, false);
                RoadTransformStatus(flowerRoadTransform, false);
                break;
            // For road 1 the bridge slot holds child A, which InitRoad places first at z 0, so it
            // is the one left visible.
            case 1:
                RoadTransformStatus(bridgeRoadTransform, true);
                RoadTransformStatus(seaRoadTransform, false);
                RoadTransformStatus(desertRoadTransform, false);
                RoadTransformStatus(tunnelRoadTransform, false);
                RoadTransformStatus(flowerRoadTransform, false);
                break;
            // Roads 2 and 3 work on the grass slot instead of the desert slot, which InitRoad
            // leaves unassigned for them.
            case 2:
                RoadTransformStatus(seaRoadTransform, true);
                RoadTransformStatus(bridgeRoadTransform, false);
                RoadTransformStatus(tunnelRoadTransform, false);
                RoadTransformStatus(flowerRoadTransform, false);
                RoadTransformStatus(grassRoadTransform, false);
                break;
            case 3:
                RoadTransformStatus(seaRoadTransform, true);
                RoadTransformStatus(bridgeRoadTransform, false);
                RoadTransformStatus(tunnelRoadTransform, false);
                RoadTransformStatus(flowerRoadTransform, false);
                RoadTransformStatus(grassRoadTransform, false);
                break;
        }
	}
	
	
	void Update () {
    
	}

    /// <summary>
    /// Chooses the road, clears out clones of the other roads, gets this road's root and lays out
    /// its five segments; Start depends on the slots and length it leaves behind.
    /// </summary>
    void InitRoad()
    {
        if (dataHandler == null)
        {
            dataHandler = new DataHandler();
        }

        // A stored currentRoad value overrides Common.gameRoad only when present and non-zero; a
        // stored 0 or a missing key leaves whatever Common.gameRoad already held. The stored
        // object is converted to text and parsed, so a non-numeric value makes int.Parse throw.
        if (dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()) != null
            && int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString()) != 0)
        {
            Common.gameRoad = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString());

        }

        // Clones of the three unselected roads are found by their instantiated names and
        // destroyed, then this road's clone is looked up by name. The z spacing is 640 for road 2
        // and 704 for the others.
        switch (Common.gameRoad)
        {
            case 0:
                Destroy(GameObject.Find("RoadTravelAroundWorld(Clone)"));
                Destroy(GameObject.Find("RoadDoomsDay(Clone)"));
                Destroy(GameObject.Find("RoadNewYear(Clone)"));
                offset = 704;
                roadObject = GameObject.Find("RoadSnowMountain(Clone)");
                break;
            case 1:
                Destroy(GameObject.Find("RoadTravelAroundWorld(Clone)"));
                Destroy(GameObject.Find("RoadSnowMountain(Clone)"));
                Destroy(GameObject.Find("RoadNewYear(Clone)"));

                offset = 704;
                roadObject = GameObject.Find("RoadDoomsDay(Clone)");
                break;
            case 2:
                Destroy(GameObject.Find("RoadSnowMountain(Clone)"));
                Destroy(GameObject.Find("RoadDoomsDay(Clone)"));
                Destroy(GameObject.Find("RoadNewYear(Clone)"));

                offset = 640;
                roadObject = GameObject.Find("RoadTravelAroundWorld(Clone)");
                break;
            case 3:
                Destroy(GameObject.Find("RoadSnowMountain(Clone)"));
                Destroy(GameObject.Find("RoadDoomsDay(Clone)"));
                Destroy(GameObject.Find("RoadTravelAroundWorld(Clone)"));
                offset = 704;
                roadObject = GameObject.Find("RoadNewYear(Clone)");
                break;
        }

        // When no clone survived from an earlier scene, the matching prefab is instantiated; Unity
        // names it with the (Clone) suffix, which is what the lookups above search for on later
        // loads.
        if(null == roadObject)
        {
            switch (Common.gameRoad)
            {
                case 0:
                    roadObject = (GameObject)Instantiate(roadSnow);
                    break;
                case 1:
                    roadObject = (GameObject)Instantiate(roadDoomsDay);
                    break;
                case 2:
                    roadObject = (GameObject)Instantiate(roadWorld);
                    break;
                case 3:
                    roadObject = (GameObject)Instantiate(roadNewYear);
                    break;
            }
            
           
            // Marking it to persist across scene loads is what lets a later InitRoad find and
            // reuse it instead of creating another copy.
            DontDestroyOnLoad(roadObject.transform.gameObject);
        }


        
         // Five children are bound to the slot fields and laid out end to end along z at 0 and one
         // to four times offset, with length set to the last position; a reused clone is reset to
         // this layout too. Child names and the field each one lands in differ per road.
         switch (Common.gameRoad)
        {
            case 0:
                seaRoadTransform = roadObject.transform.FindChild("A_xuediRoad");
                bridgeRoadTransform = roadObject.transform.FindChild("B_xueshanRoad");
                desertRoadTransform = roadObject.transform.FindChild("C_shuiRoad");
                tunnelRoadTransform = roadObject.transform.FindChild("D_suidaoRoad");
                flowerRoadTransform = roadObject.transform.FindChild("E_fuqiaoRoad");
         
                seaRoadTransform.position = new Vector3(0, 0, 0);
                bridgeRoadTransform.position = new Vector3(0, 0, offset);
                desertRoadTransform.position = new Vector3(0, 0, offset * 2);
                tunnelRoadTransform.position = new Vector3(0, 0, offset * 3);
                flowerRoadTransform.position = new Vector3(0, 0, offset * 4);
                // With offset 704 the segments sit at z 0, 704, 1408, 2112 and 2816, so length
                // starts at 2816; road 2 with 640 starts at 2560.
                length = offset * 4;

                break;
            case 1:
                // For road 1 the bridge slot takes child A and is placed first, with the sea slot
                // second; RoadHandlerDisable and RoadRenderHandler follow this same order for road
                // 1.
                bridgeRoadTransform = roadObject.transform.FindChild("A");
                seaRoadTransform = roadObject.transform.FindChild("B");
                desertRoadTransform = roadObject.transform.FindChild("C");
                tunnelRoadTransform = roadObject.transform.FindChild("D");
                flowerRoadTransform = roadObject.transform.FindChild("E");

                bridgeRoadTransform.position = new Vector3(0, 0, 0);
                seaRoadTransform.position = new Vector3(0, 0, offset);
                desertRoadTransform.position = new Vector3(0, 0, offset * 2);
                tunnelRoadTransform.position = new Vector3(0, 0, offset * 3);
                flowerRoadTransform.position = new Vector3(0, 0, offset * 4);
                length = offset * 4;

                break;
            case 2:
                // Roads 2 and 3 fill the grass slot instead of the desert slot; their Start,
                // Disable and Render branches use grass and never touch desert.
                seaRoadTransform = roadObject.transform.FindChild("Road_A");
                bridgeRoadTransform = roadObject.transform.FindChild("Road_B");
                tunnelRoadTransform = roadObject.transform.FindChild("Road_C");
                flowerRoadTransform = roadObject.transform.FindChild("Road_D");
                grassRoadTransform = roadObject.transform.FindChild("Road_E");

                seaRoadTransform.position = new Vector3(0, 0, 0);
                bridgeRoadTransform.position = new Vector3(0, 0, offset);
                tunnelRoadTransform.position = new Vector3(0, 0, offset * 2);
                flowerRoadTransform.position = new Vector3(0, 0, offset * 3);
                grassRoadTransform.position = new Vector3(0, 0, offset * 4);
                length = offset * 4;

                break;
            case 3:
                seaRoadTransform = roadObject.transform.FindChild("A");
                bridgeRoadTransform = roadObject.transform.FindChild("B");
                tunnelRoadTransform = roadObject.transform.FindChild("C");
                flowerRoadTransform = roadObject.transform.FindChild("D");
                grassRoadTransform = roadObject.transform.FindChild("E");

                seaRoadTransform.position = new Vector3(0, 0, 0);
                bridgeRoadTransform.position = new Vector3(0, 0, offset);
                tunnelRoadTransform.position = new Vector3(0, 0, offset * 2);
                flowerRoadTransform.position = new Vector3(0, 0, offset * 3);
                grassRoadTransform.position = new Vector3(0, 0, offset * 4);
                length = offset * 4;

                break;
        }

    }

    /// <summary>
    /// Receives the trigger index from RoadMove through SendMessage, so it can stay private. Past
    /// the first call and while Car.isCrash is false, index n takes the nth-placed segment, adds
    /// offset to length, moves that segment to the new length so it becomes the farthest piece, and
    /// hides every assigned segment except the one placed after it. Index values outside 1 to 5 and
    /// road values outside 0 to 3 do nothing.
    /// </summary>
    private void RoadHandlerDisable(int index)
    {

      
        
        switch (Common.gameRoad)
        {
            case 0:
                // The first trigger after this component starts only clears the flag, so the
                // initial five-segment layout stays as placed. The flag is cleared before the
                // crash check, so a crash at the first trigger still uses it up.
                if(isFirst)
                {
                    isFirst = false;
                }
                else if (!Car.isCrash)
                {
                    switch (index)
                    {
                        // Worked example for road 0 with offset 704: length is 2816 after layout,
                        // so this case raises it to 3520, moves the sea segment from z 0 to 3520
                        // and hides all but the bridge segment, which RoadRenderHandler then sets
                        // visible; a following index 2 moves the bridge segment to 4224.
                        case 1:
                            length += offset;
                            seaRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(desertRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                        case 2:
                            length += offset;
                            bridgeRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                        case 3:
                            length += offset;
                            desertRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(desertRoadTransform, false);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                        case 4:
                            length += offset;
                            tunnelRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(desertRoadTransform, false);
                            break;
                        case 5:
                            length += offset;
                            flowerRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(flowerRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(desertRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            break;
                    }
                }
                break;

            case 1:

                if (isFirst)
                {
                    isFirst = false;
                }
                else if (!Car.isCrash)
                {
                    switch (index)
                    {
                        // Road 1 keeps its own slot order, so index 1 recycles the bridge slot
                        // (child A) and index 2 the sea slot.
                        case 1:
                            length += offset;
                            bridgeRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(desertRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);

                            break;
                        case 2:
                            length += offset;
                            seaRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                        case 3:
                            length += offset;
                            desertRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(desertRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                        case 4:
                            length += offset;
                            tunnelRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(desertRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            break;
                        case 5:
                            length += offset;
                            flowerRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(desertRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                    }
                }
                break;
            case 2:
                if (isFirst)
                {
                    isFirst = false;
                }
                else if (!Car.isCrash)
                {
                    switch (index)
                    {
                        case 1:
                            length += offset;
                            // Road 2 places recycled segments at y -0.05 rather than the y 0
                            // InitRoad used for the first layout.
                            seaRoadTransform.position = new Vector3(0, -0.05f, length);
                            RoadTransformStatus(seaRoadTransform, false);

                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            RoadTransformStatus(grassRoadTransform, false);
                            break;
                        case 2:
                            length += offset;
                            bridgeRoadTransform.position = new Vector3(0, -0.05f, length);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(seaRoadTransform, false);

                            RoadTransformStatus(flowerRoadTransform, false);
                            RoadTransformStatus(grassRoadTransform, false);
                            break;
                        case 3:
                            length += offset;
                            tunnelRoadTransform.position = new Vector3(0, -0.05f, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);

                            RoadTransformStatus(grassRoadTransform, false);
                            break;
                        case 4:
                            length += offset;
                            flowerRoadTransform.position = new Vector3(0, -0.05f, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                        case 5:
                            length += offset;
                            grassRoadTransform.position = new Vector3(0, -0.05f, length);
                            RoadTransformStatus(grassRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                    }
                }
                break;

            case 3:
                if (isFirst)
                {
                    isFirst = false;
                }
                else if (!Car.isCrash)
                {
                    switch (index)
                    {
                        case 1:
                            length += offset;
                            seaRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);

                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            RoadTransformStatus(grassRoadTransform, false);
                            break;
                        case 2:
                            length += offset;
                            bridgeRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(seaRoadTransform, false);

                            RoadTransformStatus(flowerRoadTransform, false);
                            RoadTransformStatus(grassRoadTransform, false);
                            break;
                        case 3:
                            length += offset;
                            tunnelRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);

                            RoadTransformStatus(grassRoadTransform, false);
                            break;
                        case 4:
                            length += offset;
                            flowerRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(seaRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                        case 5:
                            length += offset;
                            grassRoadTransform.position = new Vector3(0, 0, length);
                            RoadTransformStatus(grassRoadTransform, false);
                            RoadTransformStatus(bridgeRoadTransform, false);
                            RoadTransformStatus(tunnelRoadTransform, false);
                            RoadTransformStatus(flowerRoadTransform, false);
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Also sent by RoadMove, right after RoadHandlerDisable with the same index. It turns on the
    /// segment placed after the nth one, wrapping from the fifth back to the first, so index 1
    /// shows the second-placed slot and index 5 shows the first. It checks neither isFirst nor
    /// Car.isCrash, so it acts on every trigger.
    /// </summary>
    private void RoadRenderHandler(int index)
    {
        switch(Common.gameRoad)
        {
            case 0:
                // For road 0 the placement order is sea, bridge, desert, tunnel, flower, so each
                // index shows the next slot in that cycle.
                switch (index)
                {
                    case 1:
                        RoadTransformStatus(bridgeRoadTransform, true);
                        break;
                    case 2:
                        RoadTransformStatus(desertRoadTransform, true);
                        break;
                    case 3:
                        RoadTransformStatus(tunnelRoadTransform, true);
                        break;
                    case 4:
                        RoadTransformStatus(flowerRoadTransform, true);
                        break;
                    case 5:
                        RoadTransformStatus(seaRoadTransform, true);
                        break;
                }
		        break;
	        case 1:
                switch (index)
                {
                    case 1:
                        RoadTransformStatus(seaRoadTransform, true);
                        break;
                    case 2:
                        RoadTransformStatus(desertRoadTransform, true);
                        break;
                    case 3:
                        RoadTransformStatus(tunnelRoadTransform, true);
                        break;
                    case 4:
                        RoadTransformStatus(flowerRoadTransform, true);
                        break;
                    case 5:
                        RoadTransformStatus(bridgeRoadTransform, true);
                        break;
                }
                break;

            case 2:
                switch (index)
                {
                    case 1:
                        RoadTransformStatus(bridgeRoadTransform, true);
                        break;
                    case 2:
                        RoadTransformStatus(tunnelRoadTransform, true);
                        break;
                    case 3:
                        RoadTransformStatus(flowerRoadTransform, true);
                        break;
                    case 4:
                        RoadTransformStatus(grassRoadTransform, true);
                        break;
                    case 5:
                        RoadTransformStatus(seaRoadTransform, true);
                        break;
                }
                break;
            case 3:
                switch (index)
                {
                    case 1:
                        RoadTransformStatus(bridgeRoadTransform, true);
                        break;
                    case 2:
                        RoadTransformStatus(tunnelRoadTransform, true);
                        break;
                    case 3:
                        RoadTransformStatus(flowerRoadTransform, true);
                        break;
                    case 4:
                        RoadTransformStatus(grassRoadTransform, true);
                        break;
                    case 5:
                        RoadTransformStatus(seaRoadTransform, true);
                        break;
                }
                break;
        }

        
    }

    /// <summary>
    /// Shows or hides a segment by toggling the renderer of each direct child; the segment's own
    /// renderer and deeper descendants are left alone, and colliders are not affected. The road
    /// argument must be an assigned slot, since childCount is read from it at once.
    /// </summary>
    void RoadTransformStatus(Transform road, bool isDisplay)
    {
        int childrenCount = road.childCount;

        for (int index = 0; index < childrenCount; index++)
        {
            // Children with no renderer are skipped rather than dereferenced.
            if (road.GetChild(index).renderer != null)
            {
                road.GetChild(index).renderer.enabled = isDisplay;
            }
        }
    }

    
}
