/*
 * Ragdoll for a downed player. It drains its own health while more than one player is registered,
 * can be revived with a bandage, and reports the player's death when its health runs out.
 * Initialize links it to the player and may start the decay coroutine, which loops while the
 * RagdollHelper stays ragdolled. Revive clears that flag, which ends decay and starts a
 * three-second wait before the player is restored. Save and Load add the state of the ragdoll's
 * children under a Ragdolls field.
 */
using Prinelix;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractiveObject_PLAYER_RAGDOLL : InteractiveObject, IRagdoll, IHaveAttribute
{
	#region ATTRIBUTE

	[SerializeField][Header ("ATTRIBUTE")] IconType _type = 0;
	IconType IHaveAttribute.Type => _type;
	/// <summary>
	/// Reports the fraction of health left; for example, 30 of 60 points gives 0.5.
	/// </summary>
	float IHaveAttribute.GetValue () => HealthPoints / OriginalHealthPoints;

	#endregion

    [SerializeField] GameObject _playerModel = null;
    [PREFAB_PROCESSOR_GetComponentsInChildren][SerializeField] RagdollChild[] _ragdollChildren = null;
    [SerializeField] RagdollHelper _ragdollHelper = null;
    public Transform RagdollCameraJoint;
	public Transform RagdollRevivePos;

	bool _isReviving = false;


	public override string GetInteractionDescription(int playerId, IBase obj)
	{
		if (obj.IsNullOrDestroyed())
		{
			return string.Empty;
		}

		if (IsRevivable(obj))
		{
			return "ITEM_INTERACTION_DESCRIPTION_REVIVE";
		}

		return string.Empty;
	}

    public RagdollHelper RagdollHelper { get { return _ragdollHelper; } }

	public RagdollChild[] RagdollChildren
	{
		get
		{
			return _ragdollChildren;
		}
	}

	IPlayer _player;
    public void Initialize(IPlayer player)
    {
        _player = player;
        _ragdollHelper.player = _player;
        _ragdollHelper.ragdolled = true;

        // Counts every registered player. With a single player, no decay starts.
        var livingPlayerCount = PlayerRegistry.AllPlayers.Count;
        if (livingPlayerCount > 1)
        {
            StartCoroutine(Decay());
        }
    }

    IEnumerator Decay()
    {
        while (_ragdollHelper.ragdolled)
        {
            _player.transform.position = transform.position;
            // Drains 0.25 health per second, so a ragdoll with 10 points lasts 40 seconds.
            // Meanwhile the player's transform is held at the ragdoll's position every frame.
            HealthPoints -= .25f * Time.deltaTime;

            if(HealthPoints <= 0)
            {
				// Die
				Die();
                yield break;
            }

            yield return null;
        }
    }

	#region Use Items
	public override bool InteractWithObject (IPlayer player, IBase obj)
	{
		if (obj.IsNullOrDestroyed())
		{
			return Interact (player);
		}

		// Only a held item whose crafting type is MEDICAL_BANDAGE triggers a revive. Every path
		// still ends in the base Interact call.
		if (IsRevivable(obj))
        {
			player.Holder.ReleaseAndDestroyCurrent ();
			Revive ();
			return Interact (player);
		}

		return Interact (player);
	}

	bool IsRevivable(IBase obj)
	{
		return obj.CraftingType.InteractiveType == Prinelix.InteractiveType.MEDICAL_BANDAGE;
	}
	#endregion

	#region Revive

	void Revive()
	{
		// The flag keeps repeated bandage uses from starting a second revive coroutine.
		if (!_isReviving)
		{
			_isReviving = true;
			StartCoroutine (ReviveAnimation());
		}
	}

	IEnumerator ReviveAnimation()
	{
		float timer = 0f;
		float reviveTime = 3.0f;

		// Clearing the flag ends the Decay loop on its next frame, so health stops draining during
		// the revive wait.
		_ragdollHelper.ragdolled = false;

		while(timer < reviveTime)
		{
			timer += Time.deltaTime;
			yield return null;
		}

		// After about three seconds of frames, the player is revived at RagdollRevivePos and the
		// ragdoll object is removed.
		_player.Statistics.Revive (RagdollRevivePos.transform);
		BravaNia.Destroy (gameObject);

		yield break;
	}

	#endregion

	#region Die

	void Die()
	{
		// Interaction and further damage are switched off before the player's death is reported.
		CanInteract = false;
		IsDamageable = false;
		_player.Statistics.Die ();
	}

	#endregion



	public override JObject Save()
    {
        var data = base.Save();
        var ragdollData = this.SaveRagdoll();
        data.AddField("Ragdolls", ragdollData);
        return data;
    }

    public override void Load(JObject data)
    {
        base.Load(data);
        var ragdollData = data.GetField("Ragdolls");
        if (ragdollData != null)
        {
            // The ragdoll state is queued on the loader's PhysicalLoading list rather than applied
            // here. The captured ragdollData is used when that list runs.
            LevelLoader.CurrentLoader.PhysicalLoading.Add(() =>
            {
                this.LoadRagdoll(ragdollData);
            });
        }
    }



}
