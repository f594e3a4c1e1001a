/*
 * Shows a native ad panel. It activates itself, sets the titles and clears both images. Two
 * coroutines then download the icon and main image and assign each sprite when its download ends.
 * The impression is reported right away, without waiting for the images. Closing clears
 * AdManager's isNativeAd flag and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NativeAdManager : MonoBehaviour {
    public Text titleText;
    public Text subTitleText;
    public Image iconImg;
    public Image mainImg;

    public void ShowNativeAD(string title, string subTitle, string icon, string image) {
        gameObject.SetActive(true);

        titleText.text = title;
        subTitleText.text = subTitle;

        // Clearing first keeps a previous ad's image from showing while the new one loads.
        iconImg.sprite = null;
        StartCoroutine(GetTexture(icon, (texture) => {
            // Textures 8 pixels tall or less are skipped, which leaves that image empty.
            if (texture != null && texture.height > 8) {
                var rect = new Rect(0, 0, texture.width, texture.height);

                iconImg.sprite = Sprite.Create(texture, rect, new Vector2(0, 0));
            }
        }));

        mainImg.sprite = null;
        StartCoroutine(GetTexture(image, (texture) => {
            if (texture != null && texture.height > 8) {
                var rect = new Rect(0, 0, texture.width, texture.height);

                mainImg.sprite = Sprite.Create(texture, rect, new Vector2(0, 0));
            }
        }));

        AdPlugin.SendImpressInform();
    }

    public void ButtonAct_Close() {
        AdManager.Instance.isNativeAd = false;

        Destroy(gameObject);
    }

    public void ButtonAct_GotoURL() {
        AdPlugin.OpenBrowser();
    }

    IEnumerator GetTexture(string url, System.Action<Texture2D> callback) {
        WWW www = new WWW(url);

        yield return www;

        if (callback != null) {
            callback(www.texture);
        }

        www.Dispose();
    }
}
