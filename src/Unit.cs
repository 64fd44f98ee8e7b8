using UnityEngine;

public class Unit : MonoBehaviour {

    [SerializeField]
    private float _maxHP;
    [SerializeField]
    private float _HP;
    [SerializeField]
    private float _DMG;
    [SerializeField]
    private float _movementSpeed;

    private bool dead = false;

	// Accessors and modifiers
	public float MovementSpeed{
		get{
			return _movementSpeed;
		}
		set{
			_movementSpeed = value;
		}
	}

	public float MaxHealth{
		get{
			return _maxHP;
		}
		set{
			_maxHP = value;
		}
	}

	public float Health{
		get{
			return _HP;
		}
		set{
			_HP = value;
			// Health is capped at the maximum but not floored at 0.
			if(_HP > _maxHP) _HP = _maxHP;
		}
	}

	public float Damage{
		get{
			return _DMG;
		}
		set{
			_DMG = value;
		}
	}

    /// <summary>
    /// CAUTION: The following function must return
    /// TRUE when the enemy is an EnemyUnit and is
    /// dying and FALSE when it is not. 
    /// </summary>
    /// <param name="enemy">Attacked enemy.</param>
    public virtual bool DoDamage(Unit enemy) {
        return enemy.TakeDamage(this, Damage);
    }

    /// <summary>
    /// CAUTION: The following function must return
    /// TRUE when the enemy is an EnemyUnit and is
    /// dying and FALSE when it is not.
    /// </summary>
    /// <param name="instigator">Attacking unit.</param>
    /// <param name="amount">Damage.</param>
    public virtual bool TakeDamage(Unit instigator, float amount) {
        // A dead unit ignores damage and returns false, so a kill is reported only once.
        if (dead)
        {
            return false;
        }
		Health -= amount;
        if (Health <= 0) {
            Die(instigator);
            return true;
        }
        return false;
	}

	public void Heal(Unit instigator, float amount){
		// Healing a unit at 0 health or below throws instead of reviving it.
		if(Health <= 0){
			throw new UnitIsDeadException(this);
		}else{
			Health += amount;
		}
	}
    
    /// <summary>
    /// Reports the kill, schedules removal of the whole object in 20 s, runs OnDeath, then removes
    /// this component.
    /// </summary>
    public void Die(Unit killer) {
        EventDispatcher.EventKill(killer, this);
        this.dead = true;
        
        // Scheduled on the object, since destroying this component below would cancel an Invoke.
        Destroy(gameObject, 20);
        OnDeath(killer);
        Destroy(this);
    }

    /// <summary>
    /// Reports the unit as its own killer. Setting Health to 0 makes IsDead true through either
    /// check. The object is not destroyed.
    /// </summary>
    public void Die()
    {
        this.dead = true;
        EventDispatcher.EventKill(this, this);
        Health = 0;
    }

    protected virtual void OnDeath(Unit killer)
    {
        //just a stub
    }

	public bool IsDead(){
		return (Health <= 0) || dead;
	}

    public float Distance(Unit other)
    {
        return (other.transform.position - this.transform.position).magnitude;
    }
}
