using UnityEngine;

/// <summary>
/// Sits on the portal message prefab and points at its child that carries the TextController111
/// and TextMesh, so CardGraphics can set the room's text code before instantiating the prefab.
/// </summary>
public class ReferenceToTextChild : MonoBehaviour
{
    public GameObject textObject;
}
