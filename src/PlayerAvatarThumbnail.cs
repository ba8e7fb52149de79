/*
 * A thumbnail with two layers: the current avatar (MioAvatar) and a tk2d sprite for a newly picked
 * avatar. SetNewAvatar loads the new sprite, turns its renderer on, puts it at local z -2, hides
 * the current avatar and sets AvatarChanged. Nothing here sets AvatarChanged back to false.
 * UpdateAvatar refreshes the current avatar only while it is active.
 */
using UnityEngine;

public class PlayerAvatarThumbnail : MonoBehaviour
{
    #region avatar settings 

    public tk2dSprite playerNextAvatar;
    public MioAvatar playerCurrentAvatar;

    #endregion
    public bool AvatarChanged { get; private set; }

    #region Avatar Settings
    public void UpdateAvatar()
    {
        if (this.playerCurrentAvatar.gameObject.activeSelf)
        {
            this.playerCurrentAvatar.UpdateAvatar();
        }
    }

    public void SetNewAvatar(int spriteId, tk2dSpriteCollectionData sourceCollection)
    {
        AvatarChanged = true;
        this.playerNextAvatar.SetSprite(sourceCollection, spriteId);

        if (!this.playerNextAvatar.renderer.enabled)
        {
            this.playerNextAvatar.renderer.enabled = true;
        }

        this.playerNextAvatar.transform.localPosition = Vector3.forward * (-2f);

        if (this.playerCurrentAvatar.gameObject.activeSelf)
        {

            this.playerCurrentAvatar.gameObject.SetActive(false);
        }
    }
    #endregion
}
