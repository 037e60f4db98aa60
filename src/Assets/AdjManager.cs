/*
 * Runs an adjective conjugation drill. It reads a set choice (flg0), lesson toggles and two
 * suffix-pattern choices from PlayerPrefs, builds a shuffled list of item numbers for the enabled
 * lessons, and steps through each item showing its image, its adjRubi line, its stem and four
 * conjugated forms. Start loads the per-line text resources, fills the suffix table and shuffles
 * once. OnTimer then runs a five-stage cycle per item, driven either by the AutoLoop coroutine or
 * by the step button. The shared fields current and step hold the position, and flg0 picks between
 * the Bunka and Minna texts, images and lesson ranges throughout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class AdjManager : MonoBehaviour
{
    public GameObject dataText0;
    public GameObject dataText1;
    public GameObject dataText2;
    public GameObject dataText3;
    public GameObject dataText4;
    public GameObject dataText7;
    public GameObject dataText8;
    public GameObject dataText9;
    /// <summary>
    /// Suffix table: the row is the conjugation pattern chosen by flgi or flgn (1 to 10), and
    /// columns 1 to 4 are the four forms shown in order. Row 0 and columns 0 and 5 are never
    /// filled, so a stored selection of 0 yields null suffixes, which concatenation treats as
    /// empty.
    /// </summary>
    private string[,] sFxs = new string[11, 6];
    private string ldTxt0, ldTxt1, ldTxt2, ldTxt7;
    private string[] spltTxt0, spltTxt1, spltTxt2, spltTxt7;
    public Sprite Adj1, Adj2, Adj3, Adj4, Adj5, Adj6, Adj7, Adj8, Adj9, Adj10;
    public Sprite Adj11, Adj12, Adj13, Adj14, Adj15, Adj16, Adj17, Adj18, Adj19, Adj20;
    public Sprite Adj21, Adj22, Adj23, Adj24, Adj25, Adj26, Adj27, Adj28, Adj29, Adj30;
    public Sprite Adj31, Adj32, Adj33, Adj34, Adj35, Adj36, Adj37, Adj38, Adj39, Adj40;
    public Sprite Adj41, Adj42, Adj43, Adj44, Adj45, Adj46, Adj47, Adj48, Adj49, Adj50;
    public Sprite Adj51, Adj52, Adj53, Adj54, Adj55, Adj56, Adj57, Adj58, Adj59, Adj60;
    public Sprite Adj61, Adj62, Adj63, Adj64, Adj65, Adj66, Adj67, Adj68, Adj69, Adj70;
    public Sprite Adj71, Adj72, Adj73, Adj74, Adj75, Adj76, Adj77, Adj78, Adj79, Adj80;
    public Sprite Adj81, Adj82, Adj83, Adj84, Adj85, Adj86, Adj87, Adj88;
    /// <summary>
    /// tempNo collects item numbers in lesson order from index 1, and dspNo receives them shuffled,
    /// also from index 1. The removal shift in reFillNo reads one past the last item, so the arrays
    /// need CountJ + 2 entries; 90 covers the largest set of 88.
    /// </summary>
    private int[] tempNo = new int[90];
    private int[] dspNo = new int[90];
    /// <summary>
    /// current is the 1-based position in dspNo, step is the stage 0 to 4 within the current item,
    /// and flgi and flgn are the suffix table rows used for kinds 0/2 and kind 1.
    /// </summary>
    private int current, flg0, step, kind, flgi, flgn;
    bool soundFlg = true;
    private bool pauseFlg;

    public GameObject SoundButton;

    /// <summary>
    /// Lesson toggles: a value of 1 adds that lesson's range of item numbers in reFillNo. Start
    /// overwrites only the group that matches flg0.
    /// </summary>
    public int LsB4;
    public int LsB6;
    public int LsB7;
    public int LsB8;
    public int LsB9;
    public int LsB11;
    public int LsB12;
    public int LsB13;
    public int LsB14;
    public int LsB15;
    public int LsB16;
    public int LsB17;
    public int LsB18;
    public int LsM8;
    public int LsM9;
    public int LsM10;
    public int LsM12;
    public int LsM13;
    public int LsM16;
    public int LsM17;
    public int LsM19;
    public int LsM21;
    public int LsM23;
    string sfx1, sfx2, sfx3, sfx4;
    public AudioClip abc;
    AudioSource adSource;
    /// <summary>
    /// Seconds between AutoLoop stages, updated from the slider.
    /// </summary>
    public float spdTime;
    string dspKind;
    private Image ImagePic;
    /// <summary>
    /// Number of selected items; valid positions in dspNo are 1 to CountJ.
    /// </summary>
    private int CountJ;
    /// <summary>
    /// Stem of the current item, to which each suffix is appended. Step 2 may replace it for some
    /// items, and steps 3 and 4 reuse the replaced value.
    /// </summary>
    string Gokan;
    private Slider _slider;

    // Start is called before the first frame update
    void Start()
    {
        _slider = GameObject.Find("Slider").GetComponent<Slider>();

        // The lesson toggles must load before reFillNo, and reFillNo must run before the label at
        // the end of Start, which indexes dspNo[current].
        flg0 = PlayerPrefs.GetInt("textFlg");
        flgi = PlayerPrefs.GetInt("Togglei");
        flgn = PlayerPrefs.GetInt("Togglen");

        if (flg0 == 0) {
            LsB4 = PlayerPrefs.GetInt("TogLsB4");
            LsB6 = PlayerPrefs.GetInt("TogLsB6");
            LsB7 = PlayerPrefs.GetInt("TogLsB7");
            LsB8 = PlayerPrefs.GetInt("TogLsB8");
            LsB9 = PlayerPrefs.GetInt("TogLsB9");
            LsB11 = PlayerPrefs.GetInt("TogLsB11");
            LsB12 = PlayerPrefs.GetInt("TogLsB12");
            LsB13 = PlayerPrefs.GetInt("TogLsB13");
            LsB14 = PlayerPrefs.GetInt("TogLsB14");
            LsB15 = PlayerPrefs.GetInt("TogLsB15");
            LsB16 = PlayerPrefs.GetInt("TogLsB16");
            LsB17 = PlayerPrefs.GetInt("TogLsB17");
            LsB18 = PlayerPrefs.GetInt("TogLsB18");
        } else {
            LsM8 = PlayerPrefs.GetInt("TogLsM8");
            LsM9 = PlayerPrefs.GetInt("TogLsM9");
            LsM10 = PlayerPrefs.GetInt("TogLsM10");
            LsM12 = PlayerPrefs.GetInt("TogLsM12");
            LsM13 = PlayerPrefs.GetInt("TogLsM13");
            LsM16 = PlayerPrefs.GetInt("TogLsM16");
            LsM17 = PlayerPrefs.GetInt("TogLsM17");
            LsM19 = PlayerPrefs.GetInt("TogLsM19");
            LsM21 = PlayerPrefs.GetInt("TogLsM21");
            LsM23 = PlayerPrefs.GetInt("TogLsM23");
        }

        reFillNo();

        ImagePic = GameObject.Find("ImagePic").GetComponent<Image>();
        if (flg0== 0) {
            ldTxt0 = (Resources.Load("Texts/Bunka/adjRubi", typeof(TextAsset)) as TextAsset).text; ldTxt1 = (Resources.Load("Texts/Bunka/adjectivT", typeof(TextAsset)) as TextAsset).text;
            ldTxt2 = (Resources.Load("Texts/Bunka/lesson", typeof(TextAsset)) as TextAsset).text; ldTxt7 = (Resources.Load("Texts/Bunka/KindOfAdjective", typeof(TextAsset)) as TextAsset).text;
        } else {
            ldTxt0 = (Resources.Load("Texts/Minna/adjRubi", typeof(TextAsset)) as TextAsset).text; ldTxt1 = (Resources.Load("Texts/Minna/adjectivT", typeof(TextAsset)) as TextAsset).text;
            ldTxt2 = (Resources.Load("Texts/Minna/lesson", typeof(TextAsset)) as TextAsset).text; ldTxt7 = (Resources.Load("Texts/Minna/KindOfAdjective", typeof(TextAsset)) as TextAsset).text;
        }
        spltTxt0 = ldTxt0.Split(char.Parse("\n")); spltTxt1 = ldTxt1.Split(char.Parse("\n"));
        spltTxt2 = ldTxt2.Split(char.Parse("\n")); spltTxt7 = ldTxt7.Split(char.Parse("\n"));

        sFxs[1, 1] = " いです"; sFxs[1, 2] = " かったです"; sFxs[1, 3] = " くないです"; sFxs[1, 4] = " くなかったです";
        sFxs[2, 1] = " いです"; sFxs[2, 2] = " かったです"; sFxs[2, 3] = " くありません"; sFxs[2, 4] = " くありませんでした";
        sFxs[3, 1] = " です"; sFxs[3, 2] = " でした"; sFxs[3, 3] = " じゃありません"; sFxs[3, 4] = " じゃありませんでした";
        sFxs[4, 1] = " です"; sFxs[4, 2] = " でした"; sFxs[4, 3] = " じゃないです"; sFxs[4, 4] = " じゃなかったです";
        sFxs[5, 1] = " です"; sFxs[5, 2] = " でした"; sFxs[5, 3] = " ではありません"; sFxs[5, 4] = " ではありませんでした";
        sFxs[6, 1] = " です"; sFxs[6, 2] = " でした"; sFxs[6, 3] = " ではないです"; sFxs[6, 4] = " ではなかったです";
        sFxs[7, 1] = " い"; sFxs[7, 2] = " かった"; sFxs[7, 3] = " くない"; sFxs[7, 4] = " くなかった";
        sFxs[8, 1] = " い"; sFxs[8, 2] = " かった"; sFxs[8, 3] = " くはない"; sFxs[8, 4] = " くはなかった";
        sFxs[9, 1] = " だ"; sFxs[9, 2] = " だった"; sFxs[9, 3] = " じゃない"; sFxs[9, 4] = " じゃなかった";
        sFxs[10, 1] = " だ"; sFxs[10, 2] = " だった"; sFxs[10, 3] = " ではない"; sFxs[10, 4] = " ではなかった";

        // dspKind is still unset here, so the first label shows only the lesson and number until
        // KindOfadjective runs.
        current = 1; step = 0; kind = 0;
        adSource = this.gameObject.GetComponent<AudioSource>();
        adSource.clip = abc;
        spdTime = 1.0f;
        dataText7.GetComponent<Text>().text = dspKind + "【" + spltTxt2[dspNo[current]] + "】課 " + "No." + dspNo[current];
        dataText9.GetComponent<Text>().text = ((CountJ - current + 1).ToString()) + " counts";
    }

    /// <summary>
    /// pauseFlg is checked only before each wait, so a stop pressed during the wait still lets one
    /// more OnTimer run before the loop ends.
    /// </summary>
    IEnumerator AutoLoop()
    {
        while (true) {
            if (pauseFlg) {
                yield break;
            }
            yield return new WaitForSeconds(spdTime);
            OnTimer();
        }
    }

    /// <summary>
    /// Advances one stage of the current item. Step 0 loads the image, texts and suffixes, steps 1
    /// to 4 each reveal one conjugated form, and step 4 moves on to the next item. The click sound
    /// plays on every stage while sound is on.
    /// </summary>
    void OnTimer()
    {
        switch (step)
        {
            case 0:
                if (flg0 == 0) {
                    ImagePic.sprite = Resources.Load<Sprite>("Images/Bunka/Adj" + dspNo[current]);
                } else {
                    ImagePic.sprite = Resources.Load<Sprite>("Images/Minna/Adj" + dspNo[current]);
                }
                Gokan = spltTxt1[dspNo[current]];
                dataText0.GetComponent<Text>().text = spltTxt0[dspNo[current]];
                dataText1.GetComponent<Text>().text = Gokan;
                dataText2.GetComponent<Text>().text = ""; dataText3.GetComponent<Text>().text = "";
                dataText4.GetComponent<Text>().text = ""; dataText7.GetComponent<Text>().text = "";
                KindOfadjective();
                step++;
                break;
            case 1:
                step++;
                dataText1.GetComponent<Text>().text = Gokan + sfx1;
                break;
            case 2:
                // For these item numbers the stem used for the second to fourth forms is replaced
                // by a よ-based stem, while the first form keeps the stem from the text file.
                if (flg0 == 0) { if (dspNo[current] == 34) { Gokan = "　よ"; } if (dspNo[current] == 64) { Gokan = "気持ちが よ"; } }
                else {
                    if (dspNo[current] == 5) { Gokan = "　よ"; } if (dspNo[current] == 53) { Gokan = "(天気が)よ"; } if (dspNo[current] == 66) { Gokan = "頭が よ"; }
                    if (dspNo[current] == 74) { Gokan = "調子が よ"; } if (dspNo[current] == 76) { Gokan = "体に よ"; }
                }
                dataText2.GetComponent<Text>().text = Gokan + sfx2;
                step++;
                break;
            case 3:
                dataText3.GetComponent<Text>().text = Gokan + sfx3;
                step++;
                break;
            case 4:
                dataText4.GetComponent<Text>().text = Gokan + sfx4;
                // Example: with CountJ 5, finishing item 5 makes current 6, so the check below
                // ends the run.
                step = 0; current++;
                break;
        }
        if (soundFlg == true) {
            adSource.Play();
        }
        // Reaching the end stops AutoLoop and rewinds to the first item in the same shuffled
        // order. reFillNo is not called again, so the order repeats.
        if (CountJ + 1 <= current)
        {
            pauseFlg = true;
            dataText9.GetComponent<Text>().text = "End";
            current = 1; step = 0;
            dataText9.GetComponent<Text>().text = ((CountJ - current + 1).ToString()) + " counts";
        }
    }

    void KindOfadjective()
    {
        // The KindOfAdjective line for the item holds 0, 1 or 2. Kinds 0 and 2 take suffixes from
        // row flgi and kind 1 from row flgn; any other value leaves the previous item's suffixes
        // and label in place. int.Parse throws if the line is not a number.
        kind = (int.Parse(spltTxt7[dspNo[current]]));
        switch (kind)
        {
            case 0:
                sfx1 = sFxs[flgi, 1];
                sfx2 = sFxs[flgi, 2];
                sfx3 = sFxs[flgi, 3];
                sfx4 = sFxs[flgi, 4];
                // A row outside the listed cases leaves dspKind at its previous value.
                switch (flgi) {
                    case 1: dspKind = " 丁寧形 い形容詞①"; break;
                    case 2: dspKind = " 丁寧形 い形容詞②"; break;
                    case 7: dspKind = " 普通形 い形容詞①"; break;
                    case 8: dspKind = " 普通形 い形容詞②"; break;
                }
                break;
            case 1:
                sfx1 = sFxs[flgn, 1];
                sfx2 = sFxs[flgn, 2];
                sfx3 = sFxs[flgn, 3];
                sfx4 = sFxs[flgn, 4];
                switch (flgn) {
                    case 3: dspKind = " 丁寧形 な形容詞①"; break;
                    case 4: dspKind = " 丁寧形 な形容詞②"; break;
                    case 5: dspKind = " 丁寧形 な形容詞③"; break;
                    case 6: dspKind = " 丁寧形 な形容詞④"; break;
                    case 9: dspKind = " 普通形 な形容詞①"; break;
                    case 10: dspKind = " 普通形 な形容詞②"; break;
                }
                break;
            case 2:
                sfx1 = sFxs[flgi, 1];
                sfx2 = sFxs[flgi, 2];
                sfx3 = sFxs[flgi, 3];
                sfx4 = sFxs[flgi, 4];
                switch (flgi) {
                    case 1: dspKind = " 丁寧形 い形容詞①"; break;
                    case 2: dspKind = " 丁寧形 い形容詞②"; break;
                    case 7: dspKind = " 普通形 い形容詞①"; break;
                    case 8: dspKind = " 普通形 い形容詞②"; break;
                }
                break;
        }
        dataText7.GetComponent<Text>().text = dspKind + "【" + spltTxt2[dspNo[current]] + "】課 " + "No." + dspNo[current];
        dataText9.GetComponent<Text>().text = ((CountJ - current + 1).ToString()) + " counts";
    }

    /// <summary>
    /// Builds the list of item numbers for every enabled lesson, then shuffles it into
    /// dspNo[1..CountJ] by random selection without replacement.
    /// </summary>
    void reFillNo()
    {
        CountJ = 0;
        if (flg0 == 0) {
            // Each enabled lesson appends a fixed contiguous range; for example, LsB6 alone adds
            // 26 to 29, giving CountJ 4.
            if (LsB4 == 1) { for (int i = 1; i < 26; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB6 == 1) { for (int i = 26; i < 30; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB7 == 1) { for (int i = 30; i < 34; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB8 == 1) { for (int i = 34; i < 46; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB9 == 1) { CountJ++; tempNo[CountJ] = 46; }
            if (LsB11 == 1) { for (int i = 47; i < 49; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB12 == 1) { for (int i = 49; i < 60; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB13 == 1) { for (int i = 60; i < 63; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB14 == 1) { for (int i = 63; i < 70; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB15 == 1) { for (int i = 70; i < 73; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB16 == 1) { for (int i = 73; i < 81; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB17 == 1) { for (int i = 81; i < 86; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsB18 == 1) { for (int i = 86; i < 89; i++) { CountJ++; tempNo[CountJ] = i; } }
        } else {
            if (LsM8 == 1) { for (int i = 1; i < 35; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM9 == 1) { for (int i = 35; i < 39; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM10 == 1) { CountJ++; tempNo[CountJ] = 39; }
            if (LsM12 == 1) { for (int i = 40; i < 55; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM13 == 1) { for (int i = 55; i < 59; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM16 == 1) { for (int i = 59; i < 67; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM17 == 1) { for (int i = 67; i < 71; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM19 == 1) { for (int i = 71; i < 78; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM21 == 1) { for (int i = 78; i < 82; i++) { CountJ++; tempNo[CountJ] = i; } }
            if (LsM23 == 1) { CountJ++; tempNo[CountJ] = 82; }
        }
        // jyou is one past the last remaining entry, and Random.Range with ints excludes its upper
        // bound, so each pick lies in 1 to jyou - 1. Example: with tempNo 3, 7, 9, jyou 4 and a
        // pick of 2, dspNo gets 7, 9 shifts down to index 2 and jyou drops to 3.
        int jyou = CountJ + 1;
        for (int i = 1; i < CountJ + 1; i++)
        {
            int itemDisp = Random.Range(1, jyou);
            dspNo[i] = tempNo[itemDisp];
            for (int j = itemDisp; j < jyou; j++)
            {
                tempNo[j] = tempNo[j + 1];
            }
            jyou -= 1;
        }
    }

    /// <summary>
    /// StopAllCoroutines keeps a single AutoLoop running when the button is pressed repeatedly.
    /// Clearing pauseFlg first lets the new loop pass its first check.
    /// </summary>
    public void PushAutoButton()
    {
        pauseFlg = false;
        StopAllCoroutines();
        StartCoroutine(AutoLoop());
    }

    /// <summary>
    /// Advances one stage directly, whether AutoLoop is running or paused.
    /// </summary>
    public void PushStepButton()
    {
        OnTimer();
    }

    /// <summary>
    /// Toggles whether OnTimer plays the click clip and relabels the button to match.
    /// </summary>
    public void PushSoundOffButton() {
        if (soundFlg == true) {
            soundFlg = false;
            SoundButton.GetComponentInChildren<Text>().text = "Click Sound OFF";
        }
        else
        {
            soundFlg = true;
            SoundButton.GetComponentInChildren<Text>().text = "Click Sound ON";
        }
    }


    public void PushStopButton()
    {
        // Takes effect at AutoLoop's next check, not immediately.
        pauseFlg = true;
    }

    public void PushClrButton()
    {
        // Rewinds to the first item of the current shuffled order at stage 0. Texts already shown
        // stay until the next step 0 replaces them.
        current = 1; step = 0;
        dataText9.GetComponent<Text>().text = ((CountJ - current + 1).ToString()) + " counts";
    }

    public void PushSetButton()
    {
        // Leaves the drill; when this scene loads again, Start rereads the choices from
        // PlayerPrefs and reshuffles.
        SceneManager.LoadScene("Select_Scene");
    }

    public void SliderChange()
    {
        // The new delay applies from AutoLoop's next wait. The label shows at most one decimal, so
        // 1 shows as "1" and 2.5 as "2.5".
        spdTime = _slider.value;
        dataText8.GetComponent<Text>().text = spdTime.ToString("#,0.#") + " 秒";
    }

    // Update is called once per frame
    void Update()
    {
    }
}
