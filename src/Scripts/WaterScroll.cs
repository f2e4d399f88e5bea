/*
 * Scrolls the mesh's main texture sideways at scrollSpeed/10 UV units per second.
 */
using UnityEngine;

public class WaterScroll : MonoBehaviour
{
    public float scrollSpeed = 0.25f;
    float offset;
    float rotate;

    // Update is called once per frame
    void Update()
    {
        offset += (Time.deltaTime * scrollSpeed)/10;
        GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
