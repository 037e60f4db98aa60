/*
 * Holds SelectData, shared with SelectScript: index 1 is the lesson-page panel offset, and index 2
 * is a resume flag cleared on each title start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScript : MonoBehaviour
{
    public static int[] SelectData = new int[3];

    void Start()
    {
        SelectData[2] = 0;
    }

    public void PushBunkaButton()
    {
        SelectData[0] = 0;
        SelectData[1] = 0;
        SceneManager.LoadScene("Select_Scene");
    }
    public void PushMinnaButton()
    {
        SelectData[0] = 1;
        SelectData[1] = 1000;
        SceneManager.LoadScene("Select_Scene");
    }
    void Update()
    {

    }
}
