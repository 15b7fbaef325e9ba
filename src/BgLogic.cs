/*
 * Picks one of three background themes once per run and applies it by assigning four sprite
 * textures to four layer materials and enabling the matching mist child.
 */
using UnityEngine;

public class BgLogic : MonoBehaviour
{

    public Sprite[] spriteBg;

    public Material[] layer;

    void Start()
    {

        // FIRST_SET is static, so the random theme is drawn only on the first Start and later
        // scene loads reuse the stored BG_INDEX; Random.Range(0, 3) with ints yields 0, 1 or 2.
        if (!Constant.FIRST_SET)
        {
            Constant.FIRST_SET = true;
            Constant.BG_INDEX = Random.Range(0, 3);
        }


        SetBackGround();
        SetMist();
    }

    private void SetMist()
    {
        // Mist objects are expected at child positions 4, 5 and 6 for themes 0, 1 and 2.
        switch (Constant.BG_INDEX)
        {
            case 0:
                transform.GetChild(4).gameObject.SetActive(true);
                break;
            case 1:
                transform.GetChild(5).gameObject.SetActive(true);
                break;
            case 2:
                transform.GetChild(6).gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Theme i uses sprites 4i to 4i+3, e.g. BG_INDEX 2 assigns spriteBg[8] to spriteBg[11], so
    /// spriteBg needs at least 12 entries and layer at least 4.
    /// </summary>
    internal void SetBackGround()
    {
        switch (Constant.BG_INDEX)
        {
            case 0:
                layer[0].mainTexture = spriteBg[0].texture;
                layer[1].mainTexture = spriteBg[1].texture;
                layer[2].mainTexture = spriteBg[2].texture;
                layer[3].mainTexture = spriteBg[3].texture;
                break;
            case 1:
                layer[0].mainTexture = spriteBg[4].texture;
                layer[1].mainTexture = spriteBg[5].texture;
                layer[2].mainTexture = spriteBg[6].texture;
                layer[3].mainTexture = spriteBg[7].texture;
                break;
            case 2:
                layer[0].mainTexture = spriteBg[8].texture;
                layer[1].mainTexture = spriteBg[9].texture;
                layer[2].mainTexture = spriteBg[10].texture;
                layer[3].mainTexture = spriteBg[11].texture;
                break;
        }
    }
}
