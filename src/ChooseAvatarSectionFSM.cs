/*
 * Builds a scroll list with one row per entry in BoughtSectionsManager.availableAvatarPackList and
 * marks each row as owned or to buy. Owned rows open a pack selection screen and unowned rows open
 * an unlock screen, both pushed on the stack manager. Each row's button name stores its list
 * index, which the click handlers parse back to find the pack. On restore, the rows are relabelled
 * and rewired from the current owned set, so packs unlocked in the meantime become selectable. If
 * the selection screen holds a chosen sprite, the avatar properties and thumbnail are updated from
 * it. AvatarChanged then tells the parent page whether anything was picked.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ChooseAvatarSectionFSM : LazySection
{
    public OneColumnScrollBehaviour scroll;

    public OneColumnScrollRowCell scrollCellRef;

    public LazySection selectionScreenRef, shopSectionRef;

    /// <summary>
    /// Only the most recent selection screen is kept, so OnRestore reads the sprite chosen there.
    /// </summary>
    ChooseAvatarScreen selectionScreenInst;
    UnlockAvatarPackageScreen shopSectionInst;

    public string AvatarCollectionName { get; private set; }

    public tk2dSpriteCollectionData AvatarCollectionRef { get; private set; }

    public string AvatarSpriteName { get; private set; }

    public int AvatarSpriteId { get; private set; }
	
	public bool AvatarChanged {
		get {
			return this.thumbnail.AvatarChanged;
		}
	}


    public PlayerAvatarThumbnail thumbnail;

    #region implemented abstract members of LazySection

    public override void InitializeSection(params GameObject[] initializationData)
    {
        // The jsonResponse argument is not read, so null is enough here.
        initializeCallback(null);
    }

    void initializeCallback(JObject jsonResponse)
    {
        string[] loadedPackList = BoughtSectionsManager.availableAvatarPackList;

        // The owned packs are put in a set, so checking each row for ownership is a constant-time
        // lookup.
        HashSet<string> packSet = new HashSet<string>(BoughtSectionsManager.avatarPack);

        List<OneColumnScrollRowCell> generatedContent = new List<OneColumnScrollRowCell>();

        for (int i = 0; i < loadedPackList.Length; i++)
        {
            OneColumnScrollRowCell currCell = Instantiate(this.scrollCellRef) as OneColumnScrollRowCell;
            GenericRowCellGraphic cellGraphic = currCell.GetComponent<GenericRowCellGraphic>();
            cellGraphic.Title = (loadedPackList[i]).t();

            // The icon name is the text before the first underscore; for example, "base_RGBA32"
            // looks up the sprite "base".
            cellGraphic.leftImage.spriteId = cellGraphic.leftImage.GetSpriteIdByName(loadedPackList[i].Split('_')[0]);

            ButtonBehaviour button = currCell.GetComponent<ButtonBehaviour>();
            // The index is stored as the button's name; the handlers run Int32.Parse on it, so the
            // row order must match availableAvatarPackList.
            button.name = "" + i;
            if (packSet.Contains(loadedPackList[i]))
            {
                cellGraphic.Description = "OTTENUTO".t();
                button.ClickButtonEvent += handleClickButtonEvent;
            }
            else
            {
                cellGraphic.Description = "A_PAGAMENTO".t();
                button.ClickButtonEvent += this.handleToBuyClickButtonEvent;
            }

            generatedContent.Add(currCell);

        }
        this.scroll.InitializeScrollContent(generatedContent.ToArray(), 0f, true);
    }

    void handleClickButtonEvent(ButtonBehaviour b, TouchSample t)
    {
        this.selectionScreenInst = (ChooseAvatarScreen)Instantiate(this.selectionScreenRef);
        this.selectionScreenInst.stackManager = this.stackManager;
        this.selectionScreenInst.packageName = BoughtSectionsManager.availableAvatarPackList[Int32.Parse(b.name)];
        this.selectionScreenInst.InitializeSection();
        this.stackManager.PushPage(this.selectionScreenInst);

    }

    void handleToBuyClickButtonEvent(ButtonBehaviour b, TouchSample t)
    {
        shopSectionInst = (UnlockAvatarPackageScreen)Instantiate(this.shopSectionRef);
        shopSectionInst.stackManager = this.stackManager;
        int i = Int32.Parse(b.name);
        shopSectionInst.packageName = BoughtSectionsManager.availableAvatarPackList[i];
        // The bundle list is read with the same index, so it must stay parallel to
        // availableAvatarPackList.
        shopSectionInst.packageBundle = BoughtSectionsManager.availableAvatarPackListBundle[i];
        shopSectionInst.IsAlternateTitlePosition = true;
        shopSectionInst.InitializeSection();
        this.stackManager.PushPage(this.shopSectionInst);
    }

    public override void OnRestore(LazySection actualSection = null)
    {
        // Rows are refreshed first, so ownership labels are current even when nothing was
        // selected.
        updatePackagesDescription();

        if(selectionScreenInst != null)
        {
            tk2dSprite s = selectionScreenInst.selectedAvatarSprite;
            // The avatar properties change only when the selection screen exposes a sprite.
            if(s != null)
            {
                AvatarCollectionRef = selectionScreenInst.selectedAtlas;
                AvatarCollectionName = selectionScreenInst.packageName;
                AvatarSpriteName = s.name;
                AvatarSpriteId = s.spriteId;
                thumbnail.SetNewAvatar(s.spriteId, AvatarCollectionRef);
            }
        }
    }
    #endregion
    #region Bought Sections Management

    void updatePackagesDescription()
    {
        HashSet<string> packSet = new HashSet<string>(BoughtSectionsManager.avatarPack);

        foreach (OneColumnScrollRowCell c in scroll.Content)
        {
            GenericRowCellGraphic grcg = c.GetComponent<GenericRowCellGraphic>();
            ButtonBehaviour b = c.GetComponent<ButtonBehaviour>();
            // Old handlers are removed before one is added again; without this, a row could fire
            // both the buy and select handlers, or fire one twice.
            b.DeleteClickEvents();

            string avPackId = BoughtSectionsManager.availableAvatarPackList[Int32.Parse(b.name)];

            if (packSet.Contains(avPackId))
            {   /*YA BOUGHT!!!!*/
                grcg.Description = "OTTENUTO".t();
                b.ClickButtonEvent += handleClickButtonEvent;
            }
            else
            {
                /**********BUY**************/
                grcg.Description = "A_PAGAMENTO".t();
                b.ClickButtonEvent += this.handleToBuyClickButtonEvent;
            }
        }
    }

    #endregion
}
