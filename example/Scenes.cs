/*
 * One builder per scene name; each lays out what the scene's scripts look up (names, tags,
 * children, inspector fields) and a button per public handler.
 */
using UnityEngine;

public static partial class Scenes
{
    public static void RegisterAll()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Tutorial", Tutorial);
        Engine.RegisterScene("Login", Login);
        Engine.RegisterScene("Offline", Offline);
        Engine.RegisterScene("TestPlay", TestPlay);
        Engine.RegisterScene("GroupPlay", GroupPlay);
        Engine.RegisterScene("FBMainMenu", FBMainMenu);
        Engine.RegisterScene("Board", Board);
        Engine.RegisterScene("StagesMenu", StagesMenu);
        Engine.RegisterScene("Stage1", Stage1);
        Engine.RegisterScene("Stage2", Stage2);
        Engine.RegisterScene("Stage3", Stage3);
        Engine.RegisterScene("Stage4", Stage4);
        Engine.RegisterScene("Stage5", Stage5);
    }
}
