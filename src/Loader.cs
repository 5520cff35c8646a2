/*
 * Scene switching happens behind a fade: each load method subscribes its scene loader to
 * Fadebox.StateBlack and then asks Fadebox to go black.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public static Loader instance;

    void Awake()
    {
        // The last Loader to wake becomes the shared instance whose handlers get subscribed.
        instance = this;
    }
    #region Load

    public void LoadGame()
    {
        Fadebox.StateBlack += instance.LoadGameLevel;
        Fadebox.instance.GoBlack();
    }

    public void LoadGameLevel()
    {
        Application.LoadLevel (1);
    }

    public void LoadMenu()
    {
        Fadebox.StateBlack += instance.LoadMenuLevel;
        Fadebox.instance.GoBlack();
    }

    public void LoadMenuLevel()
    {
        Application.LoadLevel (0);
    }

    #endregion
};
