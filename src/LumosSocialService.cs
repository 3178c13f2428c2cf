/*
 * Keeps one persistent object that signs the local player in to the Lumos social service. Init
 * stores the credentials, installs LumosSocial as the Social platform, and authenticates as soon
 * as Lumos reports ready. When no registration flag is stored in PlayerPrefs, authentication goes
 * through RegisterUser instead; a successful registration sets the flag and pushes the screen
 * name. After an authentication attempt finishes, the object destroys itself whether the attempt
 * succeeded or not.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LumosSocialService : MonoBehaviour
{
    

    public static LumosSocialService Instance { get; private set; }
    private string userid;
    private string password;
    private string screenname;
    public bool debug = true;

    private void Awake()
    {
        // The first instance to wake becomes Instance; a later one leaves Instance unchanged.
        if (Instance == null)
        {
            Instance = this;
        }

        Lumos.OnReady += () =>
        {
            if (debug)
                Debug.Log("Lumos.OnReady()");          
        };

        DontDestroyOnLoad(gameObject);
    }

    public void Init(string playerId, string playerPassword, string playerScreenname)
    {
        if (debug)
            Debug.Log("LumosManager.Init()");
        
        userid = playerId;
        password = playerPassword;
        screenname = playerScreenname;

        Social.Active = new LumosSocial();

        // Authenticates immediately when Lumos is already ready, otherwise defers AuthenticateUser
        // to the OnReady event.
        if (Lumos.ready) {
            AuthenticateUser ();
        } else {

            Lumos.OnReady += AuthenticateUser;
        }
    }

    private void RegisterUser()
    {
        if (debug)
            Debug.Log("LumosManager.RegisterUser()");
        
        // Registration uses the same id and password that AuthenticateUser uses later; only a
        // successful registration stores the flag.
        var user = new LumosUser(userid, password);
        LumosSocial.RegisterUser(user, delegate(bool success)
        {
            if (success)
            {

                if (debug)
                    Debug.Log("Lumos: Registered and authenticated with id " + Social.localUser.id);

                // remember that this user is registered
                PlayerPrefs.SetInt("lumos.registered", 1);

                // set screenname on lumos
                user.UpdateInfo (screenname, null, null, null, null, result => {
                
                    if (debug) {
                        if (result)
                            Debug.Log("Lumos: Username set to " + Social.localUser.userName);
                        else 
                            Debug.Log("Lumos ERROR: Could not update User Info!");

                    }	
                });

            }
            else if (debug)
            {

                Debug.Log("Lumos: Unable to register user");
            }
        });
    }



    private void AuthenticateUser()
    {
        if (debug)
            Debug.Log("LumosManager.AuthenticateUser()");
        
        // make sure the user is already registered
        if (PlayerPrefs.HasKey("lumos.registered"))
        {
            var user = new LumosUser(userid, password);
            user.Authenticate(delegate(bool success)
            {
                if (success)
                {
                    if (debug)
                        Debug.Log("Lumos: Authenticated, signed in as " + Social.localUser.userName + " with id " + Social.localUser.id);
                }
                else if (debug)
                {
                    Debug.LogError("Lumos: Failed to authenticate user '" + userid + "' with id " + Social.localUser.id);
                }
                
                // Destroy runs in the callback after success and after failure, so the service
                // lives only until this authentication attempt ends. The registration path does
                // not destroy it.
                Destroy(gameObject);
            });
        }
        else
        {
            if (debug)
                Debug.LogWarning("Lumos: tried to authenticate unregistered user, trying to register him");
            
            RegisterUser();
        }
    }
}
