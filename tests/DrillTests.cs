/*
 * Tests the title, select and drill scripts end to end through Host. Each test starts from the
 * title with Host.Start and types the same commands a user would. It then reads the screen back
 * through Find on the labels, the picture, the toggles and the panel, and through the sounds
 * recorded in AudioSource.Played. Saved choices pass between scenes through PlayerPrefs. Timing
 * checks rely on Engine's clock, which moves only on "wait".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test drives the three scripts through the start, as a user would: its scenes, presses, toggles, slider and clock.
public class DrillTests
{
    /// <summary>
    /// Every command must be answered with null, meaning it named something in the scene, so a
    /// mistyped command fails the test.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Host.Do(command));
    }

    /// <summary>
    /// The book is "Bunka" or "Minna". It opens the select screen, applies the choices, then starts
    /// the drill scene.
    /// </summary>
    static void OpenDrill(string book, params string[] choices)
    {
        Host.Start();
        Run($"Push{book}Button");
        Run(choices);
        Run($"Push{book}StartButton");
    }

    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static string Picture() => GameObject.Find("ImagePic").GetComponent<Image>().sprite?.name;

    /// <summary>
    /// Takes the number after "No." in the header, so " 丁寧形 い形容詞①【8】課 No.35" gives 35.
    /// </summary>
    static int Number() => int.Parse(Shown("dataText7").Split("No.")[1]);

    static float PanelY() => GameObject.Find("panelPages").transform.localPosition.y;

    static string[] TogglesOn() =>
        Engine.Objects.Where(shown => shown.GetComponent<Toggle>()?.isOn == true).Select(shown => shown.name).ToArray();

    static SelectScript Select() => GameObject.Find("SelectScript").GetComponent<SelectScript>();

    // Steps through the list: for each adjective, what the screen shows after its first step
    // (header, count, picture, reading, stem, the forms' lines) and then its four forms.
    static List<(int number, string[] first, string[] forms)> StepThrough(int count)
    {
        var seen = new List<(int, string[], string[])>();
        // Each adjective takes five presses: the first shows the picture, reading and stem, and
        // the next four show one form each. After the fifth press the header still names that
        // adjective for Number.
        for (int i = 0; i < count; i++)
        {
            Run("PushStepButton");
            string[] first = { Shown("dataText7"), Shown("dataText9"), Picture(), Shown("dataText0"), Shown("dataText1"), Shown("dataText2") + Shown("dataText3") + Shown("dataText4") };
            Run("PushStepButton", "PushStepButton", "PushStepButton", "PushStepButton");
            seen.Add((Number(), first, new[] { Shown("dataText1"), Shown("dataText2"), Shown("dataText3"), Shown("dataText4") }));
        }
        return seen;
    }

    [Fact]
    public void TitleButtonsOpenSelectOnTheBooksPage()
    {
        Host.Start();
        Run("PushMinnaButton");
        Assert.Equal("Select_Scene", Engine.SceneName);
        // Minna's button opens the panel at y 1000 and Bunka's at y 0; Host.Start between the two
        // goes back to the title.
        Assert.Equal(1000, PanelY());
        Host.Start();
        Run("PushBunkaButton");
        Assert.Equal(0, PanelY());
    }

    [Fact]
    public void FirstVisitShowsTheDefaults()
    {
        Host.Start();
        Run("PushMinnaButton");
        Assert.Equal(new[] { "toggleTe", "toggleTi1", "toggleTn2", "LessonB4", "LessonM8" }, TogglesOn());
    }

    [Fact]
    public void PageButtonsMoveThePanel()
    {
        Host.Start();
        Run("PushBunkaButton", "PushMinnaButton");
        Assert.Equal(1000, PanelY());
        Run("PushBunkaButton");
        Assert.Equal(0, PanelY());
    }

    [Fact]
    public void FormTogglesGiveTheConjugationSets()
    {
        Host.Start();
        Run("PushBunkaButton");
        (string[] commands, int flgi, int flgn)[] cases =
        {
            (new[] { "ToggleCheck" }, 1, 4),
            (new[] { "toggleTi2 on", "toggleTn1 on", "ToggleCheck" }, 2, 3),
            (new[] { "toggleTn3 on", "ToggleCheck" }, 2, 5),
            (new[] { "toggleTn4 on", "ToggleCheck" }, 2, 6),
            (new[] { "toggleFu on", "PushFeToggleButton", "ToggleCheck" }, 7, 9),
            (new[] { "toggleFi2 on", "toggleFn2 on", "ToggleCheck" }, 8, 10),
            (new[] { "toggleTe on", "PushTeToggleButton", "ToggleCheck" }, 1, 4),
        };
        foreach ((string[] commands, int flgi, int flgn) in cases)
        {
            Run(commands);
            Assert.Equal((flgi, flgn), (Select().flgi, Select().flgn));
        }
    }

    [Fact]
    public void StartingTheDrillSavesTheChoice()
    {
        OpenDrill("Bunka", "toggleTi2 on", "LessonB6 on");
        Assert.Equal("Dsp_Adjective", Engine.SceneName);
        string[] keys = { "textFlg", "Togglei", "Togglen", "TogLsB4", "TogLsB6", "TogLsB7" };
        // Togglei and Togglen match the flgi and flgn from the cases above: toggleTi2 with the
        // default toggleTn2 gives 2 and 4. TogLsB7 stays 0 because it was never ticked.
        Assert.Equal(new[] { 0, 2, 4, 1, 1, 0 }, keys.Select(PlayerPrefs.GetInt));
        OpenDrill("Minna", "LessonM8 off", "LessonM9 on");
        Assert.Equal("Dsp_Adjective", Engine.SceneName);
        keys = new[] { "textFlg", "Togglei", "Togglen", "TogLsM8", "TogLsM9" };
        Assert.Equal(new[] { 1, 1, 4, 0, 1 }, keys.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void BackReturnsToTheTitleAndTheNextVisitStartsAfresh()
    {
        OpenDrill("Bunka", "toggleFu on", "PushFeToggleButton");
        Run("PushSetButton", "PushBackButton");
        Assert.Equal("Title_Scene", Engine.SceneName);
        // Even though starting the drill saved a choice, coming in from the title shows the
        // defaults again.
        Run("PushBunkaButton");
        Assert.Equal(new[] { "toggleTe", "toggleTi1", "toggleTn2", "LessonB4", "LessonM8" }, TogglesOn());
    }

    [Fact]
    public void ReturnFromTheDrillRestoresTheSavedChoice()
    {
        OpenDrill("Bunka", "LessonB4 off", "LessonB7 on", "toggleFu on", "PushFeToggleButton", "toggleFi2 on", "toggleFn2 on");
        Run("PushSetButton");
        Assert.Equal(new[] { "toggleFu", "toggleFi2", "toggleFn2", "LessonB7" }, TogglesOn());
        OpenDrill("Minna", "toggleTi2 on", "toggleTn3 on", "LessonM21 on");
        Run("PushSetButton");
        Assert.Equal(new[] { "toggleTe", "toggleTi2", "toggleTn3", "LessonM8", "LessonM21" }, TogglesOn());
    }

    [Fact]
    public void DrillShowsTheTickedLessonsOnceEachShuffled()
    {
        OpenDrill("Bunka", "LessonB6 on");
        Assert.Equal("29 counts", Shown("dataText9"));
        Assert.Matches(@"^【[46]】課 No\.\d+$", Shown("dataText7"));
        // Lessons 4 and 6 together hold 29 adjectives.
        var seen = StepThrough(29);
        Assert.EndsWith($"No.{seen[0].number}", seen[0].first[0]);
        Assert.Equal(Enumerable.Range(1, 29), seen.Select(adjective => adjective.number).OrderBy(number => number));
        // This fails only if the shuffle happens to give the ascending order.
        Assert.NotEqual(Enumerable.Range(1, 29), seen.Select(adjective => adjective.number));
        // At each adjective's first step the count shows what is left including it, falling from
        // 29 to 1.
        Assert.Equal(Enumerable.Range(1, 29).Reverse().Select(count => $"{count} counts"), seen.Select(adjective => adjective.first[1]));
    }

    [Fact]
    public void StepShowsPictureReadingStemThenTheFourForms()
    {
        OpenDrill("Bunka", "LessonB4 off", "LessonB8 on");
        // ToDictionary throws on a repeated number, so this also checks that each adjective
        // appears once.
        var seen = StepThrough(12).ToDictionary(adjective => adjective.number);
        Assert.Equal(" 丁寧形 い形容詞①【8】課 No.35", seen[35].first[0]);
        Assert.Equal(new[] { "Adj35", "わる", "悪", "" }, seen[35].first.Skip(2));
        Assert.Equal(new[] { "悪 いです", "悪 かったです", "悪 くないです", "悪 くなかったです" }, seen[35].forms);
        Assert.Equal(new[] { "　い いです", "　よ かったです", "　よ くないです", "　よ くなかったです" }, seen[34].forms);
        Assert.Equal(" 丁寧形 な形容詞②【8】課 No.45", seen[45].first[0]);
        Assert.Equal(new[] { "親切 です", "親切 でした", "親切 じゃないです", "親切 じゃなかったです" }, seen[45].forms);
    }

    [Fact]
    public void AutoStepsAtTheSlidersSpeedUntilStopped()
    {
        OpenDrill("Bunka");
        // The slider at 2 means a step every 2 seconds. Nothing has played by 1.9 s, and the first
        // click comes at 2.0. Since 1/64 is exact in binary, 128 frames land exactly on 2.0.
        Run("slider 2", "PushAutoButton", "wait 1.9");
        Assert.Empty(AudioSource.Played);
        Run("wait 0.1");
        Assert.Single(AudioSource.Played);
        Assert.NotEqual("", Shown("dataText1"));
        Run("wait 4");
        // The next 4 seconds bring the steps at 4 and 6 seconds.
        Assert.Equal(2, AudioSource.Played.Count);
        // Played holds only the last command's sounds, so this shows that the final 10-second wait
        // brought no steps.
        Run("PushStopButton", "wait 4", "wait 10");
        Assert.Empty(AudioSource.Played);
        // A second press, or a restart within the wait, replaces the running loop.
        Run("PushAutoButton", "wait 1", "PushStopButton", "PushAutoButton", "PushAutoButton", "wait 2");
        Assert.Single(AudioSource.Played);
    }

    [Fact]
    public void SliderSetsTheSpeedLabel()
    {
        OpenDrill("Minna");
        Run("slider 0.5");
        Assert.Equal("0.5 秒", Shown("dataText8"));
    }

    [Fact]
    public void SoundButtonTurnsTheClickOffAndOn()
    {
        OpenDrill("Bunka");
        Run("PushSoundOffButton", "PushStepButton");
        Assert.Equal("Click Sound OFF", Shown("SoundButtonLabel"));
        Assert.Empty(AudioSource.Played);
        Run("PushSoundOffButton", "PushStepButton");
        Assert.Equal("Click Sound ON", Shown("SoundButtonLabel"));
        Assert.Equal("click", Assert.Single(AudioSource.Played).name);
    }

    [Fact]
    public void ClearGoesBackToTheFirstAdjectiveAndTheWholeCount()
    {
        OpenDrill("Bunka", "LessonB4 off", "LessonB11 on");
        Run("PushStepButton");
        int first = Number();
        Run("PushStepButton", "PushStepButton", "PushStepButton", "PushStepButton", "PushStepButton");
        Assert.NotEqual(first, Number());
        Run("PushClrButton");
        // Lesson 11 holds two adjectives.
        Assert.Equal("2 counts", Shown("dataText9"));
        Run("PushStepButton");
        Assert.Equal(first, Number());
    }

    [Fact]
    public void EndOfTheListHaltsAutoAndStartsOverWithTheWholeCount()
    {
        OpenDrill("Bunka", "LessonB4 off", "LessonB11 on");
        Run("PushAutoButton", "wait 1");
        int first = Number();
        Run("wait 9");
        // At the default 1 second, the first step came during "wait 1" and the other nine of the
        // ten steps (two adjectives, five steps each) come during "wait 9".
        Assert.Equal(9, AudioSource.Played.Count);
        Run("wait 10");
        // After the list ends, auto has stopped, so 10 more seconds bring no click.
        Assert.Empty(AudioSource.Played);
        Assert.Equal("2 counts", Shown("dataText9"));
        Run("PushStepButton");
        Assert.Equal(first, Number());
    }

    [Fact]
    public void SetButtonOpensTheSelectScreenOnTheBooksPage()
    {
        OpenDrill("Minna");
        Run("PushSetButton");
        Assert.Equal("Select_Scene", Engine.SceneName);
        Assert.Equal(1000, PanelY());
    }

    [Fact]
    public void NoLessonTickedGivesAnEmptyDrill()
    {
        OpenDrill("Bunka", "LessonB4 off");
        Assert.Equal("0 counts", Shown("dataText9"));
        Run("PushStepButton");
        // With nothing to show, a step leaves the labels blank and sets no picture.
        Assert.Equal(new[] { "", "", "0 counts" }, new[] { Shown("dataText0"), Shown("dataText1"), Shown("dataText9") });
        Assert.Null(Picture());
    }

    [Fact]
    public void PlainFormsAndMinnasIiStems()
    {
        OpenDrill("Minna", "LessonM8 off", "LessonM12 on", "toggleFu on", "PushFeToggleButton", "toggleFi2 on", "toggleFn2 on");
        var seen = StepThrough(15).ToDictionary(adjective => adjective.number);
        Assert.Equal(" 普通形 い形容詞②【12】課 No.53", seen[53].first[0]);
        // In Minna's list, いい carries the prefix (天気が), and its plain forms take くはない rather than
        // くない.
        Assert.Equal(new[] { "(天気が)い い", "(天気が)よ かった", "(天気が)よ くはない", "(天気が)よ くはなかった" }, seen[53].forms);
        Assert.Equal(" 普通形 な形容詞②【12】課 No.40", seen[40].first[0]);
        Assert.Equal(new[] { "簡単 だ", "簡単 だった", "簡単 ではない", "簡単 ではなかった" }, seen[40].forms);
    }
}
