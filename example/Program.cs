using TMPro;
using UnityEngine;

// The engine's part: `editor` shows the world-gen editor's settings; otherwise the main menu runs
// (Start, then Destroy, which saves the settings) and then the game, for 500 fixed steps or the
// number given.
if (args.Length > 0 && args[0] == "editor") {
    EditorController editor = Scenes.Editor();
    EngineLoop.Run(1);
    foreach (Transform field in editor.UIParent) {
        TMP_InputField input = field.GetChild(1).GetComponent<TMP_InputField>();
        System.Console.WriteLine(field.GetChild(0).GetComponent<TMP_Text>().text + ": " + (input != null ? input.text : field.GetChild(1).GetComponent<TMP_Text>().text));
    }
    return;
}
MainMenuController menu = Scenes.MainMenu();
EngineLoop.Run(1);
Object.Destroy(menu.gameObject);
EngineLoop.Run(1);
Scenes.Game game = Scenes.GameScene();
EngineLoop.Run(args.Length > 0 ? int.Parse(args[0]) : 500);
AudioSource music = game.music.musicSource;
System.Console.WriteLine($"chunks: {game.world.chunkByPos.Count}, enemies: {game.spawner.transform.childCount}, playing: {(music.isPlaying ? music.clip.name : "nothing")}");
