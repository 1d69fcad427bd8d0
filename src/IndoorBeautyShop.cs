/*
 * Holds front wall, rear wall and seat references; Start and Update are empty.
 */
using UnityEngine;

public class IndoorBeautyShop : MonoBehaviour
{
    public Transform frontWall;
    public Transform rearWall;
    public Transform seat;

    private void Start ()
    {
	
	}

    private void Update ()
    {
	
	}
}
