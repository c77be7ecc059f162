// Stand-in for the Xffect effect plugin's component: Initialize readies it, Active shows its object
// and DeActive hides it.
using UnityEngine;

public class XffectComponent : MonoBehaviour
{
	public void Initialize() { }

	public void Active() { gameObject.SetActive(true); }

	public void DeActive() { gameObject.SetActive(false); }
}
