/*
 * Groups the XffectComponent children of this object so they start and stop together. Awake
 * gathers them once; Active re-enables this object, then activates each; LateUpdate deactivates
 * this object once no gathered child object is active.
 */
using UnityEngine;
using System.Collections;

public class CompositeXffect : MonoBehaviour
{
    ArrayList XffectList = new ArrayList();

    void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
        // Skips a second gather after one that found children, so none is added twice.
        if (XffectList.Count > 0) return;

        foreach (Transform child in this.transform)
        {
            XffectComponent xc = child.GetComponent<XffectComponent>();
            if (xc == null) continue;
            xc.Initialize();
            XffectList.Add(xc);
        }
    }

    public void Active()
    {
        if (this.gameObject.active == false)
        {
            this.gameObject.active = true;
        }

        foreach (XffectComponent xc in XffectList)
        {
            xc.Active();
        }
    }

    public void DeActive()
    {
        foreach (XffectComponent xc in XffectList)
        {
            xc.DeActive();
        }
    }

    void LateUpdate()
    {	
	    for(int i=0; i<XffectList.Count; ++i)
	    {
		    XffectComponent c = (XffectComponent)XffectList[i];

		    if( c.gameObject.active == true )
			    return;
	    }
	    this.gameObject.active = false;
    }
}
