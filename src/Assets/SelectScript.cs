/*
 * Drives a selection screen of UI toggles: a form group (Te or Fu) with its sub-options, and one
 * of two lesson sets chosen by flg0. Start either restores earlier choices from PlayerPrefs, when
 * TitleScript.SelectData[2] is nonzero, or applies defaults. The start buttons call ToggleCheck to
 * turn toggle states into integer codes, write those codes to PlayerPrefs and load Dsp_Adjective.
 * OnToggleSw does the reverse, setting toggles from the codes. TitleScript.SelectData carries the
 * panel offset and the resume flag between the two scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectScript : MonoBehaviour
{
    /// <summary>
    /// Te group and its sub-options: Ti1/Ti2 give flgi 1 or 2, and Tn1 to Tn4 give flgn 3 to 6.
    /// </summary>
    public Toggle toggleTe = null;
    public Toggle toggleTi1 = null;
    public Toggle toggleTi2 = null;
    public Toggle toggleTn1 = null;
    public Toggle toggleTn2 = null;
    public Toggle toggleTn3 = null;
    public Toggle toggleTn4 = null;
    /// <summary>
    /// Fu group: Fi1/Fi2 give flgi 7 or 8, and Fn1/Fn2 give flgn 9 or 10.
    /// </summary>
    public Toggle toggleFu = null;
    public Toggle toggleFi1 = null;
    public Toggle toggleFi2 = null;
    public Toggle toggleFn1 = null;
    public Toggle toggleFn2 = null;
    /// <summary>
    /// One toggle per lesson of the set used when flg0 is 0; each maps to the LsB field with the
    /// same number.
    /// </summary>
    public Toggle LessonB4 = null;
    public Toggle LessonB6 = null;
    public Toggle LessonB7 = null;
    public Toggle LessonB8 = null;
    public Toggle LessonB9 = null;
    public Toggle LessonB11 = null;
    public Toggle LessonB12 = null;
    public Toggle LessonB13 = null;
    public Toggle LessonB14 = null;
    public Toggle LessonB15 = null;
    public Toggle LessonB16 = null;
    public Toggle LessonB17 = null;
    public Toggle LessonB18 = null;
    /// <summary>
    /// Lessons of the set used when flg0 is 1, each mapped to the LsM field with the same number.
    /// </summary>
    public Toggle LessonM8 = null;
    public Toggle LessonM9 = null;
    public Toggle LessonM10 = null;
    public Toggle LessonM12 = null;
    public Toggle LessonM13 = null;
    public Toggle LessonM16 = null;
    public Toggle LessonM17 = null;
    public Toggle LessonM19 = null;
    public Toggle LessonM21 = null;
    public Toggle LessonM23 = null;
    /// <summary>
    /// Panel holding both lesson pages; its local y of 0 or 1000 decides which page is in view.
    /// </summary>
    public GameObject panelPages;
    /// <summary>
    /// 0 picks the B lessons and 1 the M lessons; set by the start buttons and read back from
    /// PlayerPrefs on resume.
    /// </summary>
    public int flg0;
    /// <summary>
    /// flgi and flgn use disjoint codes (flgi 1, 2, 7, 8; flgn 3 to 6, 9, 10), so OnToggleSw can
    /// tell the Te and Fu groups apart from the code alone; 0 matches no case.
    /// </summary>
    public int flgi;
    public int flgn;
    /// <summary>
    /// Each Ls field is 1 when its lesson toggle was on and 0 otherwise; these are the values
    /// stored under the TogLs keys.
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
    string dspKind;

    // Start is called before the first frame update
    void Start()
    {
        float panelY;
        int flgResume;
        // SelectData[1] is the panel y offset set by TitleScript (0 or 1000); SelectData[2] is the
        // resume flag.
        panelY = TitleScript.SelectData[1];
        flgResume = TitleScript.SelectData[2];

        // Set after the flag is read, so any later load of this scene before TitleScript.Start
        // clears it again takes the resume path and restores the saved choices.
        TitleScript.SelectData[2] = 1;
        panelPages.transform.localPosition = new Vector3(0f, panelY, 0f);
        if(flgResume != 0)  //ゲーム再開時
        {
            // PlayerPrefs.GetInt gives 0 for a missing key, so an absent textFlg selects the B set
            // and absent lesson keys leave those lessons off.
            flg0 = PlayerPrefs.GetInt("textFlg");     //読みこみ
            flgi = PlayerPrefs.GetInt("Togglei");
            flgn = PlayerPrefs.GetInt("Togglen");
            // Only the lesson set named by flg0 is read; fields of the other set keep their
            // current values.
            if (flg0 == 0)
            {
                LsB4 = PlayerPrefs.GetInt("TogLsB4");     //読みこみ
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
            }
            else
            {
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
            // Must follow the reads, since it pushes the loaded codes onto the toggles.
            OnToggleSw();
        }
        else    //ゲーム開始時
        {
            // First-entry defaults: the Te group with Ti1 and Tn2, and the first lesson of each
            // set.
            toggleTe.isOn = true;
            toggleTi1.isOn = true;
            toggleTn2.isOn = true;
            LessonB4.isOn = true;
            LessonM8.isOn = true;
        }
    }
    public void PushBunkaButton()
    {
        // Shows the B page by placing the panel at y 0, the same offset
        // TitleScript.PushBunkaButton hands over.
        panelPages.transform.localPosition = new Vector3(0f, 0, 0f);
    }
    public void PushMinnaButton()
    {
        // Shows the M page at y 1000, matching TitleScript.PushMinnaButton.
        panelPages.transform.localPosition = new Vector3(0f, 1000, 0f);
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Reads toggles into codes. Te wins if both group toggles are on. In each sub-group the first
    /// toggle found on decides and the last value is the fallback: Te on with only Tn3 on gives
    /// flgn 5, and with none of Tn1 to Tn3 on gives 6. If neither Te nor Fu is on, flgi and flgn
    /// keep their previous values.
    /// </summary>
    public void ToggleCheck()
    {
        if (toggleTe.isOn == true)  //テの形 
        {
            if (toggleTi1.isOn == true) flgi = 1; //一類
            else flgi = 2; //二類
            if (toggleTn1.isOn == true) flgn = 3; //一段
            else if (toggleTn2.isOn == true) flgn = 4; //五段
            else if (toggleTn3.isOn == true) flgn = 5; //五段she
            else flgn = 6; //サ変             
        }
        else if (toggleFu.isOn == true) //フの形
        {
            if (toggleFi1.isOn == true) flgi = 7; //イ形容詞
            else flgi = 8; //ナ形容詞
            if (toggleFn1.isOn == true) flgn = 9; //肯定
            else flgn = 10; //否定
        }
        // Only the lessons of the current set are sampled; the other set's fields are left as they
        // were.
        if (flg0 == 0)  //文化初級
        {
            if (LessonB4.isOn == true) LsB4 = 1;
            else LsB4 = 0;
            if (LessonB6.isOn == true) LsB6 = 1;
            else LsB6 = 0;
            if (LessonB7.isOn == true) LsB7 = 1;
            else LsB7 = 0;
            if (LessonB8.isOn == true) LsB8 = 1;
            else LsB8 = 0;
            if (LessonB9.isOn == true) LsB9 = 1;
            else LsB9 = 0;
            if (LessonB11.isOn == true) LsB11 = 1;
            else LsB11 = 0;
            if (LessonB12.isOn == true) LsB12 = 1;
            else LsB12 = 0;
            if (LessonB13.isOn == true) LsB13 = 1;
            else LsB13 = 0;
            if (LessonB14.isOn == true) LsB14 = 1;
            else LsB14 = 0;
            if (LessonB15.isOn == true) LsB15 = 1;
            else LsB15 = 0;
            if (LessonB16.isOn == true) LsB16 = 1;
            else LsB16 = 0;
            if (LessonB17.isOn == true) LsB17 = 1;
            else LsB17 = 0;
            if (LessonB18.isOn == true) LsB18 = 1;
            else LsB18 = 0;
        }
        else
        {
            if (LessonM8.isOn == true) LsM8 = 1;
            else LsM8 = 0;
            if (LessonM9.isOn == true) LsM9 = 1;
            else LsM9 = 0;
            if (LessonM10.isOn == true) LsM10 = 1;
            else LsM10 = 0;
            if (LessonM12.isOn == true) LsM12 = 1;
            else LsM12 = 0;
            if (LessonM13.isOn == true) LsM13 = 1;
            else LsM13 = 0;
            if (LessonM16.isOn == true) LsM16 = 1;
            else LsM16 = 0;
            if (LessonM17.isOn == true) LsM17 = 1;
            else LsM17 = 0;
            if (LessonM19.isOn == true) LsM19 = 1;
            else LsM19 = 0;
            if (LessonM21.isOn == true) LsM21 = 1;
            else LsM21 = 0;
            if (LessonM23.isOn == true) LsM23 = 1;
            else LsM23 = 0;
        }
    }
    /// <summary>
    /// Inverse of ToggleCheck. Each matching case turns on the group toggle and one sub-option. It
    /// only sets toggles to true, so other sub-options keep their state, and a code outside the
    /// cases, such as 0, changes nothing. Example: flgi 2 and flgn 5 turn on Te, Ti2 and Tn3.
    /// </summary>
    public void OnToggleSw()
    {
        switch (flgi)
        {
            case 1: //てんき 一類
                toggleTe.isOn = true;
                toggleTi1.isOn = true;
                break;
            case 2: //ます 二類
                toggleTe.isOn = true;
                toggleTi2.isOn = true;
                break;
            case 7: //かわい イ形容詞
                toggleFu.isOn = true;
                toggleFi1.isOn = true;
                break;
            case 8: //ゆうめい ナ形容詞
                toggleFu.isOn = true;
                toggleFi2.isOn = true;
                break;
        }
        switch (flgn)
        {
            case 3: //おき 一段
                toggleTe.isOn = true;
                toggleTn1.isOn = true;
                break;
            case 4: //いき 五段
                toggleTe.isOn = true;
                toggleTn2.isOn = true;
                break;
            case 5: //でき 五段が
                toggleTe.isOn = true;
                toggleTn3.isOn = true;
                break;
            case 6: //くんこう サ変
                toggleTe.isOn = true;
                toggleTn4.isOn = true;
                break;
            case 9: //終止形
                toggleFu.isOn = true;
                toggleFn1.isOn = true;
                break;
            case 10: //連体形
                toggleFu.isOn = true;
                toggleFn2.isOn = true;
                break;
        }
        // Lesson toggles are set both ways here, so a stored 0 clears a toggle that was on.
        if (flg0 == 0)  //文化初級
        {
            if (LsB4 == 1) LessonB4.isOn = true;
            else LessonB4.isOn = false;
            if (LsB6 == 1) LessonB6.isOn = true;
            else LessonB6.isOn = false;
            if (LsB7 == 1) LessonB7.isOn = true;
            else LessonB7.isOn = false;
            if (LsB8 == 1) LessonB8.isOn = true;
            else LessonB8.isOn = false;
            if (LsB9 == 1) LessonB9.isOn = true;
            else LessonB9.isOn = false;
            if (LsB11 == 1) LessonB11.isOn = true;
            else LessonB11.isOn = false;
            if (LsB12 == 1) LessonB12.isOn = true;
            else LessonB12.isOn = false;
            if (LsB13 == 1) LessonB13.isOn = true;
            else LessonB13.isOn = false;
            if (LsB14 == 1) LessonB14.isOn = true;
            else LessonB14.isOn = false;
            if (LsB15 == 1) LessonB15.isOn = true;
            else LessonB15.isOn = false;
            if (LsB16 == 1) LessonB16.isOn = true;
            else LessonB16.isOn = false;
            if (LsB17 == 1) LessonB17.isOn = true;
            else LessonB17.isOn = false;
            if (LsB18 == 1) LessonB18.isOn = true;
            else LessonB18.isOn = false;
        }

        else
        {
            if (LsM8 == 1) LessonM8.isOn = true;
            else LessonM8.isOn = false;
            if (LsM9 == 1) LessonM9.isOn = true;
            else LessonM9.isOn = false;
            if (LsM10 == 1) LessonM10.isOn = true;
            else LessonM10.isOn = false;
            if (LsM12 == 1) LessonM12.isOn = true;
            else LessonM12.isOn = false;
            if (LsM13 == 1) LessonM13.isOn = true;
            else LessonM13.isOn = false;
            if (LsM16 == 1) LessonM16.isOn = true;
            else LessonM16.isOn = false;
            if (LsM17 == 1) LessonM17.isOn = true;
            else LessonM17.isOn = false;
            if (LsM19 == 1) LessonM19.isOn = true;
            else LessonM19.isOn = false;
            if (LsM21 == 1) LessonM21.isOn = true;
            else LessonM21.isOn = false;
            if (LsM23 == 1) LessonM23.isOn = true;
            else LessonM23.isOn = false;
        }

    }
    /// <summary>
    /// Switching to Te clears every Fu toggle and turns on Ti1 and Tn2 as defaults; the other Te
    /// sub-toggles are not cleared here.
    /// </summary>
    public void PushTeToggleButton()
    {
        toggleFu.isOn = false;
        toggleFi1.isOn = false;
        toggleFi2.isOn = false;
        toggleFn1.isOn = false;
        toggleFn2.isOn = false;

        toggleTi1.isOn = true;
        toggleTn2.isOn = true; //５だんがデフォルト
    }
    /// <summary>
    /// Switching to Fu clears all Te toggles and turns on Fi1 and Fn1.
    /// </summary>
    public void PushFeToggleButton()
    {
        toggleTe.isOn = false;
        toggleTi1.isOn = false;
        toggleTi2.isOn = false;
        toggleTn1.isOn = false;
        toggleTn2.isOn = false;
        toggleTn3.isOn = false;
        toggleTn4.isOn = false;

        toggleFi1.isOn = true; //イ形容詞がデフォルト
        toggleFn1.isOn = true; //終止形がデフォルト
    }
    /// <summary>
    /// flg0 must be set before ToggleCheck, which uses it to choose which lesson fields to sample.
    /// The prefs are written before LoadScene so that the next scene and a later resume can read
    /// them.
    /// </summary>
    public void PushBunkaStartButton() //文化初級
    {
        flg0 = 0;   //文化初級：0, みんなの日本語初級：1
        ToggleCheck();
        PlayerPrefs.SetInt("textFlg", flg0); //文化初級・みんなの日本語初級識別のflg0:文化初級なら0
        PlayerPrefs.SetInt("Togglei", flgi);
        PlayerPrefs.SetInt("Togglen", flgn);
        // Only the B lesson keys are written; any M keys keep whatever was stored before.
        PlayerPrefs.SetInt("TogLsB4", LsB4); //文化初級のレッスンのチェック状態　4,6,7,8,9,11,12,13,14,15,16,17,18
        PlayerPrefs.SetInt("TogLsB6", LsB6);
        PlayerPrefs.SetInt("TogLsB7", LsB7);
        PlayerPrefs.SetInt("TogLsB8", LsB8);
        PlayerPrefs.SetInt("TogLsB9", LsB9);
        PlayerPrefs.SetInt("TogLsB11", LsB11);
        PlayerPrefs.SetInt("TogLsB12", LsB12);
        PlayerPrefs.SetInt("TogLsB13", LsB13);
        PlayerPrefs.SetInt("TogLsB14", LsB14);
        PlayerPrefs.SetInt("TogLsB15", LsB15);
        PlayerPrefs.SetInt("TogLsB16", LsB16);
        PlayerPrefs.SetInt("TogLsB17", LsB17);
        PlayerPrefs.SetInt("TogLsB18", LsB18);
        SceneManager.LoadScene("Dsp_Adjective");
    }
    /// <summary>
    /// Same sequence as PushBunkaStartButton, with flg0 1 and the M lesson keys.
    /// </summary>
    public void PushMinnaStartButton() //みんなの日本語初級
    {
        flg0 = 1;
        ToggleCheck();
        PlayerPrefs.SetInt("textFlg", flg0); //文化初級・みんなの日本語初級識別のflg0:文化初級なら0
        PlayerPrefs.SetInt("Togglei", flgi);
        PlayerPrefs.SetInt("Togglen", flgn);
        PlayerPrefs.SetInt("TogLsM8", LsM8); //みんなの日本語初級のレッスンのチェック状態　8,9,10,12,13,16,17,19,21,23
        PlayerPrefs.SetInt("TogLsM9", LsM9);
        PlayerPrefs.SetInt("TogLsM10", LsM10);
        PlayerPrefs.SetInt("TogLsM12", LsM12);
        PlayerPrefs.SetInt("TogLsM13", LsM13);
        PlayerPrefs.SetInt("TogLsM16", LsM16);
        PlayerPrefs.SetInt("TogLsM17", LsM17);
        PlayerPrefs.SetInt("TogLsM19", LsM19);
        PlayerPrefs.SetInt("TogLsM21", LsM21);
        PlayerPrefs.SetInt("TogLsM23", LsM23);
        SceneManager.LoadScene("Dsp_Adjective");
    }
    /// <summary>
    /// Returning to the title lets TitleScript.Start clear the resume flag, so the next selection
    /// starts from defaults.
    /// </summary>
    public void PushBackButton()
    {
        SceneManager.LoadScene("Title_Scene");
    }
}
