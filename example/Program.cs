// The host's part: builds the scene MyPlaneWar, runs a frame of 1/50 s for each line of standard input
// (an optional count, then the controls held) and prints the four UI texts whenever one changes.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

MyPlaneWar.Start();
string line, shown = null;
int frame = 0;
while ((line = Console.ReadLine()) != null) {
    var held = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int repeat;
    if (held.Length > 0 && int.TryParse(held[0], out repeat)) held = held[1..];
    else repeat = 1;
    for (int i = 0; i < repeat; i++) {
        SceneManager.RunFrame(0.02f, held);
        frame++;
        var gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        var texts = string.Join(" | ", gc.scoreText.text, gc.skillText.text, gc.gameOverText.text, gc.restartText.text);
        if (gc.scoreText.text != null && texts != shown) {
            shown = texts;
            Console.WriteLine(frame + " | " + texts);
        }
    }
}
