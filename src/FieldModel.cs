/*
 * Plain data holder of seven settable string properties, with no logic or validation.
 */
using UnityEngine;

public class FieldModel 
{
	public string id{ get; set;}
	public string name { get; set;}
	public string icon{ get; set;} 
	public string icon2{ get; set;} 
	public string description {get; set;}
	public string type {get; set;}
	public string url {get; set;}
}
