using UnityEngine;

public class MissileScript_DR : BaseObjectScript
{
    public bool playSound = true;
    private bool wasReset = false;

    protected override void Start()
    {
        base.Start();
        // Stays hidden after base setup until ResetObject reactivates it for reuse; a missile that
        // ResetObject first activated is in use and stays shown.
        if (!wasReset)
        {
            Deactivate();
        }
    }

    public void MissileUpdate()
    {
        if (gameObject.activeInHierarchy && transform.parent == null)
        {
        }
    }

    public override void ResetObject()
    {
        wasReset = true;
        gameObject.SetActive(true);
        base.ResetObject();
    }

    void Deactivate()
    {
        gameObject.SetActive(false);
    }

    void Explode()
    {
        theMainScript.PlayThisSound((int)soundEnum.EXPLODE, true);
        // Exploded missiles stay hidden until the next ResetObject.
        Deactivate();
    }

    void GivePlayerPoints()
    {
    }
}
