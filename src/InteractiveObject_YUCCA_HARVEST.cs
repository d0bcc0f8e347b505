/*
 * A harvestable food object that takes harvesting damage and, when its health runs out, spawns its
 * configured resource prefabs and removes itself. Damage applies the player's harvesting
 * multipliers before subtracting. On the killing blow it passes the full starting health on as
 * experience and then calls SpawnHarvest. SpawnHarvest instantiates each resource, frees child
 * projectiles, raises Harvested, then detaches and destroys the object.
 */
using UnityEngine;
using Prinelix.Events;
using Prinelix.Utilities;
using Prinelix;

public class InteractiveObject_YUCCA_HARVEST : InteractiveObject_FOOD
{
    [SerializeField]
    HarvestResources[] _resources;

    [HideInInspector]
    public BaseActionUnityEvent Harvested;

    #region Damage
    public override void Damage(float damage, IBase damager)
    {
        OnDamaged(damage, damager);

        IPickupable damagerAsPickupable = damager as IPickupable;
        BaseUtilities.DoPlayerDamageMultipliers_Harvesting(ref damage, damagerAsPickupable);
        HealthPoints -= damage;

        if (HealthPoints <= 0)
        {
            // The experience value is the full starting health, not the size of the final hit, so
            // overkill does not change it.
            float experience = OriginalHealthPoints;
            BaseUtilities.DoPlayerDamageExperience_Harvesting(experience, damagerAsPickupable);
            SpawnHarvest();
        }
    }
    #endregion

    void SpawnHarvest()
    {
        HealthPoints = OriginalHealthPoints;

        for (int i = 0; i < _resources.Length; ++i)
        {
            HarvestResources currentResource = _resources[i];
            // A SpawnAmount of one, zero or less spawns a single copy at HarvestPosition with no
            // ring layout.
            if (currentResource.SpawnAmount <= 1)
            {
                GameObject.Instantiate(currentResource.HarvestPrefab, currentResource.HarvestPosition.position, currentResource.HarvestPosition.rotation);
                continue;
            }

            float distance = 0.5f;
            Vector3 up = new Vector3(0, 1, 0);
            // With up fixed to (0,1,0), direction works out to (1,0,1), a horizontal vector of
            // length about 1.41, so the ring radius is 0.5 × 1.41 ≈ 0.71 rather than 0.5.
            Vector3 direction = new Vector3(1f - Mathf.Clamp01(up.x), 1f - Mathf.Clamp01(up.y), 1f - Mathf.Clamp01(up.z));
            int index = 0;

            for (int j = 0; j < currentResource.SpawnAmount; j++)
            {
                // Copies are spaced evenly around the vertical axis, so with SpawnAmount 4 the
                // angles are 0, 90, 180 and 270 degrees. The offset is then rotated by this
                // object's rotation so the ring follows the plant's orientation.
                float angle = (360f / currentResource.SpawnAmount) * index++;
                Vector3 placementDirection = transform.rotation * (Quaternion.AngleAxis(angle, up) * direction * distance);
                Vector3 position = currentResource.HarvestPosition.position + placementDirection;
                GameObject _go = GameObject.Instantiate(currentResource.HarvestPrefab, position, currentResource.HarvestPosition.rotation);
                // Each copy in the ring is turned to face this object's position.
                _go.transform.forward = (transform.position - position).normalized;
            }
        }

        //-- Free any child projectiles
        transform.CheckForProjectilesInChildren();

        // Harvested listeners run while the object still exists, before it is detached and
        // destroyed.
        if (Harvested != null)
        {
            Harvested.Invoke(this, BaseActionEventData.Empty);
        }

        Detach();
        BravaNia.Destroy(gameObject);
    }

    [System.Serializable]
    public class HarvestResources
    {
        public GameObject HarvestPrefab;
        public Transform HarvestPosition;
        public int SpawnAmount = 1;
    }
}
