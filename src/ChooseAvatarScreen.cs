/*
 * Fills a one-column scroll with rows of avatar buttons whose sprites come from the sprite
 * collection loaded for packageName, and remembers the last tapped avatar in selectedAvatarSprite
 * while moving selectionSprite onto it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChooseAvatarScreen : LazySection {

    public string packageName;
    public tk2dTextMesh packageTitle;
    public SpriteOrderedSet cellRef;
    public OneColumnScrollBehaviour scroll;
    public tk2dSprite selectionSprite;
    public tk2dSprite selectedAvatarSprite;
    public tk2dSpriteCollectionData selectedAtlas;

    public override void InitializeSection(params GameObject[] initializationData) {        
        packageTitle.text = packageName.t();
        packageTitle.Commit();
        selectedAtlas = Resources.Load("SpriteCollections/" + packageName, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
        string atlasName = packageName.Split('_')[0];
        // Integer division: 15 avatars split into rows of cellRef.set.Length, so 3 per row gives 5
        // rows while 4 per row gives 3 rows (12 avatars); the set must not be empty.
        int numCelle = 15 / cellRef.set.Length;
        List<OneColumnScrollRowCell> cells = new List<OneColumnScrollRowCell>();
        for (int i = 0; i < numCelle; i++) {
            var instanceCell = Instantiate(cellRef) as SpriteOrderedSet;
            for (int j = 0; j < instanceCell.set.Length; j++) {
                instanceCell.set[j].name = "" + i + "/" + j;
                instanceCell.set[j].GetComponent<ButtonBehaviour>().ClickButtonEvent += handleAvatarSelection;
                var theSprite = instanceCell.set[j].GetComponent<tk2dSprite>();
                // Sprite names count from 1 across rows, e.g. with 3 per row, row i=1 column j=0
                // gets atlasName + "_4"; atlasName is packageName up to its first underscore.
                theSprite.name = atlasName + "_" + (i*cellRef.set.Length+j+1);
                theSprite.SetSprite(selectedAtlas, theSprite.name);
            }
            cells.Add(instanceCell.GetComponent<OneColumnScrollRowCell>());
        }
        scroll.InitializeScrollContent(cells.ToArray(), 0, true);
    }

    void handleAvatarSelection(ButtonBehaviour b, TouchSample t) {
        selectionSprite.transform.parent = b.transform.parent;
        selectionSprite.transform.localPosition = b.transform.localPosition;
        selectionSprite.transform.localPosition = selectionSprite.transform.localPosition + (Vector3.forward*-2);
        selectedAvatarSprite = b.GetComponent<tk2dSprite>();
    }

    public override void DisposeSection() {
    }
}
