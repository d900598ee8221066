using UnityEngine;

/// <summary>
/// Part of the stand-in scene, not of the game: the popups and effect prefabs remove themselves
/// when their animation ends, which this does after a fixed time.
/// </summary>
public class RemoveAfterSeconds : MonoBehaviour
{
    public float seconds = 2f;
    float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= seconds)
        {
            Destroy(gameObject);
        }
    }
}
