/*
 * Each time the dialog is enabled it picks a random adsArray entry and shows its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]

public class Ads
{
    public Sprite _image;
    public string _url;

    public string BundleId;
}
public class ExitDialog : MonoBehaviour
{

    public Image _adsImage;
    public Ads[] adsArray;
    /// <summary>
    /// The chosen index is kept so that a click opens that same entry's URL.
    /// </summary>
    int random;

    void OnEnable()
    {
        random = UnityEngine.Random.Range(0, adsArray.Length);
        _adsImage.sprite = adsArray[random]._image;
    }


    public void OnAdsButtonClick()
    {
        Application.OpenURL(adsArray[random]._url);
    }

}
