/*
 * Tracks hit points: they start at MaxHp in Awake and stay clamped between 0 and MaxHp.
 */
using UnityEngine;

public class HealthSystem : MonoBehaviour
{
    public int MaxHp = 100;
    public int Hp;

    void Awake()
    {
        Hp = MaxHp;
    }

    public void AddHealth(int amount)
    {
        Hp = Mathf.Min(Hp + amount, MaxHp);
    }

    public void SubstractHealth(int amount)
    {
        Hp = Mathf.Max(Hp - amount, 0);
    }
}
