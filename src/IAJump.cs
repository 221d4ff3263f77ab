/*
 * Agent that reacts to Event by stopping, showing an exclamation icon for 2 s and starting the
 * Jump animation; for WomanDungeon it also plays a scare sound. Update ends the Jump animation
 * once a second has passed and, when actualTimeJump reaches zero, resumes the agent toward goal.
 */
using UnityEngine;

public class IAJump : IAAbstract {
    public float actualTimeJump;
    public float timeJump;

    void Update()
    {
        base.Update();
        if (actualTimeJump < timeJump - 1)
        {
            GetComponentInChildren<Animator>().SetBool("Jump", false);
        }
        if (actualTimeJump <= 0)
        {
            agent.Resume();
            agent.destination = goal;
        }
        else
            actualTimeJump -= Time.deltaTime;
    }
    public override void Event()
    {
        agent.Stop();
        GetComponentInChildren<Billboard>().EmotiActivation(EmotiKind.exclamation, 2.0f);
        actualTimeJump = timeJump;
        GetComponentInChildren<Animator>().SetBool("Jump",true);
        switch (name)
        {
            case ("WomanDungeon"):
                AudioManager.instance.PlaySfx(eSfx.sustoMujer);
                break;
        }
        
    }
}
