/*
 * Rotates the skybox material's _Rotation by SkyBoxRot per second of play time.
 */
using UnityEngine;

public class SkyBoxRotaion : MonoBehaviour
{

    [SerializeField]
    private float SkyBoxRot = 5f;

    void Update()
    {
        RenderSettings.skybox.SetFloat("_Rotation", SkyBoxRot * Time.time);
    }
}
