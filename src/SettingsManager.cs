/*
 * Backs the settings screen. Start shows the stored name and the music and sound states. The
 * toggles flip the StaticData flags, swap the icons and record the choice in PlayerPrefs, and
 * NameHasBeenChanged saves a new player name. A nomusic or nosound key exists only while that
 * option is off; turning it back on deletes the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    public InputField inputField;
    public Image musicImage;
    public Image soundImage;
    public Sprite musicOn;
    public Sprite musicOff;
    public Sprite soundOn;
    public Sprite soundOff;

    MusicManager musicManager;
    // Start is called before the first frame update
    void Start()
    {
        // The scene must hold an object tagged Music that carries a MusicManager.
        musicManager = GameObject.FindGameObjectWithTag("Music").GetComponent<MusicManager>();

        inputField.placeholder.GetComponent<Text>().text = StaticData.myName;

        // Only the off sprites are set here; in the on state the images keep the sprite they start
        // with.
        if (!StaticData.hasMusic) { musicImage.sprite = musicOff; }
        if (!StaticData.hasSound) { soundImage.sprite = soundOff; }

    }

    public void ToggleMusic()
    {
        StaticData.hasMusic = !StaticData.hasMusic;
        PlaySound("toggle");

        if (StaticData.hasMusic)
        {
            if (PlayerPrefs.HasKey("nomusic")) { PlayerPrefs.DeleteKey("nomusic"); }
            musicImage.sprite = musicOn;
            musicManager.PlayMusic();
        }
        else
        {
            PlayerPrefs.SetInt("nomusic", 1);
            musicImage.sprite = musicOff;
            musicManager.StopMusic();
        }
    }
    public void ToggleSound()
    {
        StaticData.hasSound = !StaticData.hasSound;
        // The sound plays after the flip. SoundManager skips it while sound is off, so only
        // switching sound on is heard.
        PlaySound("toggle");

        if (StaticData.hasSound)
        {
            if (PlayerPrefs.HasKey("nosound")) { PlayerPrefs.DeleteKey("nosound"); }
            soundImage.sprite = soundOn;
        }
        else
        {
            PlayerPrefs.SetInt("nosound", 1);
            soundImage.sprite = soundOff;
        }
    }
    public void OpenTutorials()
    {
        Debug.Log("open tutorial");
    }
    void PlaySound(string sound)
    {
        if (SoundManager.instance == null) { return; }
        SoundManager.instance.PlaySound(sound, 1f);
    }
    public void NameHasBeenChanged()
    {
        // An empty field leaves the stored name unchanged.
        if (inputField.text == string.Empty) { return; }

        StaticData.myName = inputField.text;
        // The new name becomes the placeholder and the field is cleared, so the field shows the
        // current name as its hint.
        inputField.placeholder.GetComponent<Text>().text = inputField.text;
        inputField.text = string.Empty;

        PlayerPrefs.SetString("name", StaticData.myName);
    }
}
