/*
 * GameCenterManager declares no members and holds no state or behavior.
 */
using UnityEngine;
using P31RestKit;

public class GameCenterManager
{
}
