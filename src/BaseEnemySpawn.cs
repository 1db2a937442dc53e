using UnityEngine;

/// <summary>
/// 刷怪点：its enemies are its child objects; once none is left it reports to the level, once.
/// </summary>
public class BaseEnemySpawn : MonoBehaviour
{
    public OnAllEnemyDie allEnemyDie;

    protected bool allDead = false;

    void Update()
    {
        if (allDead || transform.childCount > 0)
        {
            return;
        }
        allDead = true;
        if (allEnemyDie != null)
        {
            allEnemyDie(gameObject);
        }
    }
}
