using UnityEngine;

public class HudScript : MonoBehaviour
{
    public void UpdateEnemyCountAndBar(int eliminated, int total) { }
    public void updateHealthBar(float fraction) { }
    public void gameOver() { }
    public void lvlComplete() { }
}
