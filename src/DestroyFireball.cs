using UnityEngine;

public class DestroyFireball : MonoBehaviour {

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {
    if (gameObject != null) {
      // Removes the fireball once the car is more than 30 units past it along z.
      if (Car.currentPostion.z - transform.position.z > 30)
        DestroyImmediate(gameObject);
    }
  }
}
