using UnityEngine;

public class SwitchScreenSocialButton : SwitchScreenButton {

    public override void Update()
    {
        base.Update();

        // if signed in to the social platform, make the button clickable
        if (Social.localUser != null) {
            clickable = Social.localUser.authenticated;
        }
    }

}
