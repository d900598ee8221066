/*
 * Spins its object about its local Y axis at degreesInSecond, scaled by frame time so the speed
 * stays the same at any frame rate.
 */
using UnityEngine;

public class ConstantRotation : MonoBehaviour 
{
    private Transform transform;
    public float degreesInSecond;
    void Awake()
    {
        transform = GetComponent<Transform>();
    }

    void Update()
    {
        float degreesPerAnimationFrame = degreesInSecond * Time.deltaTime;
        transform.Rotate(new Vector3(0, degreesPerAnimationFrame, 0));
    }
}
