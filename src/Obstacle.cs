/*
 * Plain field holder pairing a car Transform with roadway, size, color, turn, position and speed
 * values.
 */
using UnityEngine;

public class Obstacle{

    public Transform car;
    public int roadway;
    public int size;
    public int color;
    public bool isTurn;
    public int turnDirection;
    public Vector3 position;

    public float speed;
}
