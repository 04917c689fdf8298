/*
 * Sets the first material's texture from the parent's x scale: texture2 when it equals
 * initLocalScaleX and texture1 when it equals the negative of that. Any other scale leaves the
 * texture unchanged.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour {
    public Transform parentTF;
    public Texture texture1;
    public Texture texture2;
    public SkinnedMeshRenderer thisSkin;
    public float initLocalScaleX;
	
	// Update is called once per frame
	void Update () {
        if(parentTF != null)
        {
            if (parentTF.localScale.x == initLocalScaleX && thisSkin.materials[0].mainTexture != texture2)
            {
                thisSkin.materials[0].mainTexture = texture2;
            }
            if (parentTF.localScale.x == -initLocalScaleX && thisSkin.materials[0].mainTexture != texture1)
            {
                thisSkin.materials[0].mainTexture = texture1;
            }
        }
    }
}
