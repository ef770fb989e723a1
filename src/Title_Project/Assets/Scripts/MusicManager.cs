/*
 * Plays random songs back to back on one AudioSource and shows the matching title, artist and
 * album art, plus one random child of TitlePhotoManager. MusicPicker starts MusicPlayer, which
 * waits out the clip and then calls MusicPicker again, forming an endless loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; //imports UI

public class MusicManager : MonoBehaviour
{
    public AudioSource radio;

    public AudioClip[] MusicClips;
    public Sprite[] AlbumArts;
    public string[] SongNames;
    public string[] ArtistNames;

    public GameObject TitlePhotoManager;

    public Text songTextBox;
    public Text artistTextBox;
    public Image songAlbumArt;
    AudioClip lastclip;
    // Start is called before the first frame update
    void Start()
    {
        MusicPicker();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator MusicPlayer()
    {
        radio.Play();
        yield return new WaitForSeconds(radio.clip.length);
        MusicPicker();
    }

    public void MusicPicker()
    {
        // One ID indexes all four arrays, so they must be parallel and each at least
        // MusicClips.Length long. The same song can come up twice in a row.
        int ID = Random.Range(0, MusicClips.Length);
        int ImageID = Random.Range(0, TitlePhotoManager.transform.childCount);

        

        foreach(Transform art in TitlePhotoManager.transform)
        {
            art.gameObject.SetActive(false);
        }

        TitlePhotoManager.transform.GetChild(ImageID).gameObject.SetActive(true);
        radio.clip = MusicClips[ID];
        lastclip = radio.clip;
        songTextBox.text = SongNames[ID];
        artistTextBox.text = ArtistNames[ID];
        songAlbumArt.sprite = AlbumArts[ID];
        StartCoroutine(MusicPlayer());

        


    }
}
