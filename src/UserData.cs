/*
 * Plain holder pairing a name string with an integer score, without logic.
 */
using UnityEngine;

public class UserData {

	public string name;
	
	public int score;
}
