using UnityEngine;

/// <summary>
/// A coin flying from the boss to the coin counter. On arrival it hands the counter the total it
/// carries and goes away.
/// </summary>
public class ObCoin : MonoBehaviour
{
    /// <summary>
    /// World units a second.
    /// </summary>
    const float SPEED = 10f;

    public long CoinCount;
    public Vector3 Target;

    void Update()
    {
        float step = SPEED * Time.deltaTime;
        if (Vector3.Distance(transform.position, Target) > step)
        {
            transform.position = Vector3.MoveTowards(transform.position, Target, step);
            return;
        }
        transform.position = Target;
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.FlyEnd, new CmdEvent.FlyEndArgs() { Count = CoinCount }));
        Destroy(gameObject);
    }
}
