/*
 * Extension helpers for ISkinnable. Skinning disintegrates the object and raises its OnSkinned
 * event. The save and load pair store four skinning values in a JSON object under fixed keys.
 */
using Prinelix.Crafting;
using Prinelix.Serialization.Json;

namespace Prinelix
{
    public static class ISkinnableMixins
    {
        public static void Skin(this ISkinnable skinnable)
        {
            // Disintegrate only starts the fade coroutine and returns, so OnSkinned fires before
            // the object is destroyed.
            skinnable.Disintegrate();

            skinnable.OnSkinned?.Invoke();
        }
        
        public static JObject SaveSkinnable(this ISkinnable skinnable)
        {
            JObject data = new JObject();
            data.AddField("CanSkin", skinnable.CanSkin);
            data.AddField("Skinned", skinnable.Skinned);
            data.AddField("LeatherQuantity", skinnable.LeatherQuantity);
            // FailedAttempts is stored under the shorter key Failed, which LoadSkinnable reads
            // back.
            data.AddField("Failed", skinnable.FailedAttempts);
            return data;
        }

        public static void LoadSkinnable(this ISkinnable skinnable, JObject data)
        {
            // Each field is read only if present, so data missing a key leaves the current value
            // untouched.
            JObject canSkinData = data.GetField("CanSkin");
            if(canSkinData != null)
            {
                skinnable.CanSkin = canSkinData.GetValue<bool>();
            }
            JObject skinnedData = data.GetField("Skinned");
            if(skinnedData != null)
            {
                skinnable.Skinned = skinnedData.GetValue<int>();
            }
            JObject leatherData = data.GetField("LeatherQuantity");
            if(leatherData != null)
            {
                skinnable.LeatherQuantity = leatherData.GetValue<int>();
            }
            JObject failedData = data.GetField("Failed");
            if(failedData != null)
            {
                skinnable.FailedAttempts = failedData.GetValue<int>();
            }
        }
    }
}
