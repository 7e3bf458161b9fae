using renrivel;
using UnityEngine;

/// <summary>
/// The ball. It rests on its ring until the first press launches it. After that a press slows
/// time while the player aims, and the release shoots the ball toward the pointer.
/// </summary>
public class Player : MonoBehaviour
{
    const float SLOWMOTION_SCALE = 0.1f;
    /// <summary>
    /// The UI camera shows the 1334x750 screen as world units of 100 pixels.
    /// </summary>
    const float PIXELS_PER_UNIT = 100f;

    public Rigidbody2D m_Rigidbody;
    public bool IsGameOver;

    bool Started;
    bool Aiming;

    void Awake()
    {
        if (m_Rigidbody == null)
        {
            m_Rigidbody = GetComponent<Rigidbody2D>();
        }
        // Rests on the ring: no gravity, no contacts until the first press.
        m_Rigidbody.simulated = false;
    }

    void Update()
    {
        // No input while paused or once the game is over.
        if (IsGameOver || Time.timeScale == 0)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (!Started)
            {
                Started = true;
                m_Rigidbody.simulated = true;
                m_Rigidbody.velocity = Vector2.up * (float)MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.constants.MAX_SHOOT_SPEED;
                GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.Command.PlayerStart));
            }
            else
            {
                Aiming = true;
                Time.timeScale = SLOWMOTION_SCALE;
                GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.Command.StartSlowmotion));
            }
        }

        if (Aiming && Input.GetMouseButtonUp(0))
        {
            Aiming = false;
            Vector3 mouse = Input.mousePosition;
            Vector2 pointer = new Vector2(mouse.x - Screen.width / 2f, mouse.y - Screen.height / 2f) / PIXELS_PER_UNIT;
            Vector2 dir = pointer - new Vector2(transform.position.x, transform.position.y);
            if (dir == Vector2.zero)
            {
                dir = Vector2.up;
            }
            m_Rigidbody.velocity = dir.normalized * GetShootSpeed();
            Time.timeScale = 1;
            GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.Command.EndSlowmotion));
        }
    }

    void OnDestroy()
    {
        // A screen closed while aiming must not leave the game in slow motion.
        StopAiming();
    }

    public void Dead()
    {
        IsGameOver = true;
        StopAiming();
        m_Rigidbody.velocity = Vector2.zero;
        m_Rigidbody.simulated = false;
        gameObject.SetActive(false);
    }

    void StopAiming()
    {
        if (Aiming)
        {
            Aiming = false;
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// The SPD upgrade's data is a fraction added to the speed; 0.2 shows as 20%.
    /// </summary>
    float GetShootSpeed()
    {
        int spdType = (int)GameConfigUpgradeLevel.ITEMTYPE.SPD;
        int level = MonoBehaviourSingleton<GameUser>.GetSingleton().GetUpgradeLevelById(spdType);
        double bonus = MonoBehaviourSingleton<GameConfig>.GetSingleton().GetUpgradeLevelByIdAndLevel(spdType, level).data;
        return (float)(MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.constants.MAX_SHOOT_SPEED * (1 + bonus));
    }
}
