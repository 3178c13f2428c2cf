using UnityEngine;

/**
 * Opens a text input field if name is not set
 * 
 * Else: Hides itself, loads game via SceneLoader
 */
public class NameWindow : Window {

    public string nextScene;
    public GameObject loadingScreen;
    public float delay;

    /// <summary>
    /// In Start, we check if a player has already been created or not.
    /// If yes: Skip title menu and load the game, else wait for the
    /// screenname to be entered.
    /// </summary>
    void Start()
    {
        // if player already exists, go directly to game
        if (Player.LocalPlayer.Exists())
        {
            delay = 0;
            Load();
            return;
        }

        // otherwise, enter screenname

        InputField.InputCompleted += OnInputCompleted;

    }

    void OnDestroy()
    {
        InputField.InputCompleted -= OnInputCompleted;
    }

    void OnInputCompleted(InputField inf, string text)
    {
        // create local player from name
        Player.LocalPlayer.Create(text, 1);

        // add some starter coins
        Player.LocalPlayer.AddCurrency(0, 20);

        Load();
    }


    void Load()
    {


        // close title window
        Close();

        // open loading screen

        loadingScreen.SetActive (true);

        LumosSocialService.Instance.Init (Player.LocalPlayer.Id, Player.LocalPlayer.Password, Player.LocalPlayer.Screenname);
        SceneLoader.LoadScene(nextScene, delay);

        Destroy(gameObject);
    }

}
