/*
 * Empty MonoBehaviour marked [Serializable] that declares no fields or behaviour.
 */
using UnityEngine;

[System.Serializable]
public class SerializedLevelData : MonoBehaviour {
}
