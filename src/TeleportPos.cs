/*
 * Holds a target Transform that GorditoController reads as a teleport destination.
 */
using UnityEngine;

public class TeleportPos : MonoBehaviour
{
    public Transform teleportPos;
}
