/*
 * Holds nitro, rocket and gem counts with a prodId string, set by its constructor.
 */
using UnityEngine;

public class Bundle {
	public int nitroCnt;
	public int rocketCnt;
	public int gemCnt;
	public string prodId = string.Empty;
	
	public Bundle(int n, int r, int g, string pid )
	{
		nitroCnt = n;
		rocketCnt = r;
		gemCnt = g;
		prodId = pid;
	}
}
