/*
 * Declares an empty Unity component that adds no data or behaviour to its GameObject.
 */
using UnityEngine;

public class DoneLastPlayerSighting : MonoBehaviour {
}
