/*
 * Builds a share image by copying imageShareLocal into a new ARGB32 texture and drawing a texture
 * loaded from Resources (folder/id) over it. The overlay is offset by posX and posY, and only its
 * fully opaque pixels are copied, so partly transparent pixels leave the base visible. For
 * example, with posX 10 and an overlay 50 pixels wide, i runs from 10 to 59 and samples overlay
 * columns 0 to 49.
 */
using UnityEngine;

public class ShareCustomImage : MonoBehaviour
{
    public UITexture imageShare;

    public Texture2D imageShareLocal;

    [HideInInspector]
    public Texture2D imageShareFinal;

    public int posX;

    public int posY;

    public void Setup(string folder, string id)
    {
        Texture2D texture2D = UnityEngine.Resources.Load(folder + "/" + id) as Texture2D;
        UnityEngine.Debug.Log(string.Concat(new object[]
        {
            texture2D.width,
            " ",
            texture2D.height
        }));
        Destroy(this.imageShareFinal);
        this.imageShareFinal = new Texture2D(this.imageShareLocal.width, this.imageShareLocal.height, TextureFormat.ARGB32, false);
        this.imageShareFinal.SetPixels(0, 0, this.imageShareLocal.width, this.imageShareLocal.height, this.imageShareLocal.GetPixels());
        for (int i = this.posX; i < this.posX + texture2D.width; i++)
        {
            for (int j = this.posY; j < this.posY + texture2D.height; j++)
            {
                Color pixel = texture2D.GetPixel(i - this.posX, j - this.posY);
                if (pixel.a == 1f)
                {
                    this.imageShareFinal.SetPixel(i, j, pixel);
                }
            }
        }
        this.imageShareFinal.Apply();
        this.imageShare.mainTexture = this.imageShareFinal;
    }
}
