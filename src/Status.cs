/*
 * Holds an object's hit points and score. A Status whose parent or grandparent is the stage object
 * counts as layout and scrolls with the stage; below z 8 it detaches unless ground is set. When hp
 * drops to 0 in Update, it spawns an explosion, adds to the static score, reports a target kill,
 * plays the sound and destroys itself; it is also destroyed whenever SystemMan signals a kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Status : MonoBehaviour
{
    private SystemMan systemMan;

    public int     _hp = 1;
    public int     myScore = 100;
    public bool    target;
    public bool    ground;
    private   bool    layout;
    public MeshRenderer	_meshRander;
    public bool IsLayout()
    {
        return (layout);
    }

    void Start()
    {
        systemMan = SystemMan.Instance;
        if (gameObject.transform.parent)
        {
            if (gameObject.transform.parent.gameObject == systemMan.GetStageObj() ||
                (gameObject.transform.parent.gameObject.transform.parent && gameObject.transform.parent.gameObject.transform.parent.gameObject == systemMan.GetStageObj()))
            {
                layout = true;
            }
        }
    }
    
    void Update()
    {
        if (layout)
        {
            // Detaching keeps the world position, so the object stops following the stage scroll;
            // ground objects stay parented.
            if (transform.position.z < 8.0f)
            {
                layout = false;
                if (!ground) { 
                    gameObject.transform.parent = null;
                }
            }
        }

        // Death is checked in Update, so several hits in one frame end in a single explosion and
        // score.
        if (_hp <= 0)
        {
            systemMan.GenerateExplosion((int)Enums.EXPLOSION.ENEMY, transform.position);
            SystemMan.scoreCount += myScore;
            if (target)
            {
                systemMan.KillTarget();
            }
            systemMan.SeExplotion((int)Enums.EXPLOSION.ENEMY);

            Destroy(gameObject);
            return;
        }

        if (systemMan.IsKill())
        {
            Destroy(gameObject);
            return;
        }
    }

    /// <summary>
    /// Subtracts the damage and, when a renderer is set, flashes it red for 0.2 s; each hit starts
    /// its own flash.
    /// </summary>
    public void Damege(int hp)
    {
        _hp -= hp;
        if (_meshRander == null) return;

        StartCoroutine(MaterialColorCange());
    }

    private IEnumerator MaterialColorCange()
    {
        _meshRander.material.color = Color.red;
        yield return new WaitForSeconds(0.2f);
        _meshRander.material.color = Color.white;
    }
}
