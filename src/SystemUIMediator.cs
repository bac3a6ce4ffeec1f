/*
 * Keeps a server session going from the system UI. On registration it schedules CheckLogin 15 s
 * later and then every 60 s. Without an access token, each run signs in. With a token, each run
 * sends a keep-alive and then sends a version-controller request for each platform flag still
 * false and each counter still at 99999. Those requests repeat on every run until the values
 * change.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class SystemUIMediator : EventMediator
{
    [Inject] public SystemUIView view { get; set; }

    [Inject] public Model model { get; set; }

    [Inject] public Ball2kMessageSender MessageSender { get; set; }
    
    public override void OnRegister()
    {
        InvokeRepeating("CheckLogin", 15.0f, 60f);
    }

    public void CheckLogin()
    {
        // A null or empty token both count as signed out. That run then sends only the sign-in and
        // skips every other request.
        if (AccessTokenHolder.AccessToken == null ||
            AccessTokenHolder.AccessToken == "")
        {
            MessageSender.CsAccountSignInSocial("1", "test002");
        }
        else
        {
            // The keep-alive carries the current time in milliseconds as a string.
            MessageSender.CsSystem_keep_alive(Util.GetTimeStampMills().ToString(), "100");
            
            if (Application.platform == RuntimePlatform.IPhonePlayer
                && !GameSignalManager.getInstance().isIosShowBox)
            {
                MessageSender.CsSystem_VersionController(Application.version,"1501");
            }

            // Checks the level and box flags for iOS, each with its own id. The Android block
            // below does the same with its own ids.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios)
                {
                    MessageSender.CsSystem_VersionController(Application.version,
                        GameSignalManager.getInstance().InsertAd_id_level_ios);
                }
                
                if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_ios)
                {
                    MessageSender.CsSystem_VersionController(Application.version,
                        GameSignalManager.getInstance().InsertAd_id_box_ios);
                }
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_android)
                {
                    MessageSender.CsSystem_VersionController(Application.version,
                        GameSignalManager.getInstance().InsertAd_id_level_android);
                }
                
                if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_android)
                {
                    MessageSender.CsSystem_VersionController(Application.version,
                        GameSignalManager.getInstance().InsertAd_id_box_android);
                }
            }
            
            // Counters still at 99999 are queried under "default" rather than the app version.
            if (GameSignalManager.getInstance().Level_Insert_Controller_Times == 99999)
            {
                MessageSender.CsSystem_VersionController("default",
                    GameSignalManager.getInstance().Level_Insert_Controller_Times_ID);
            }
            
            if (GameSignalManager.getInstance().Box_GiveUp_Controller_Times == 99999)
            {
                MessageSender.CsSystem_VersionController("default",
                    GameSignalManager.getInstance().Box_GiveUp_Controller_Times_ID);
            }
        }
    }
}
