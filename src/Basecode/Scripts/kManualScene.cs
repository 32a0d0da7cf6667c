/*
 * Manual screen that returns to the top scene when any touch ends.
 */
using UnityEngine;

class kManualScene : kScene
{
    public kManualScene(string size):base(size)
    {
    }

    public override void TouchEnded(Vector2 point)
    {
        kSceneManager.ChangeTopScene();
    }
}
