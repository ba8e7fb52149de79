// Stand-in for 2D Toolkit (tk2d, legacy 1.x API): sprites, sliced/clipped sprites, animated sprites,
// text meshes, sprite collections, fonts, static batcher. Nothing is drawn: components keep their
// state and give their object's Renderer bounds (from sprite size or text length) for layout code.
using System;
using System.Linq;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

/// <summary>A blank collection: sprite ids are handed out per name, in order of first request.</summary>
public class tk2dSpriteCollectionData : UnityEngine.Object
{
    internal static readonly tk2dSpriteCollectionData blank = new tk2dSpriteCollectionData { name = "blank" };

    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
    public string spriteCollectionName { get { return name; } }

    /// <summary>
    /// Any unknown name gets a new definition appended and its new id returned, while tk2d only
    /// looks the name up in its built collection and never adds a definition.
    /// </summary>
    public int GetSpriteIdByName(string spriteName)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
            if (spriteDefinitions[i].name == spriteName) return i;
        Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
        spriteDefinitions[spriteDefinitions.Length - 1] = new tk2dSpriteDefinition { name = spriteName };
        return spriteDefinitions.Length - 1;
    }

    internal tk2dSpriteDefinition Definition(int id)
    {
        if (id < 0) return null;
        while (spriteDefinitions.Length <= id) GetSpriteIdByName("sprite" + spriteDefinitions.Length);
        return spriteDefinitions[id];
    }
}

public class tk2dFontData : UnityEngine.Object { }

static class Tk2dLayout
{
    // Offset of the centre of a w x h box from its anchor point; col/row: 0 left/lower, 1 centre, 2 right/upper.
    public static Vector3 Offset(int col, int row, float w, float h)
    {
        return new Vector3((1 - col) * w / 2f, (1 - row) * h / 2f, 0);
    }

    public static void EnsureRenderer(GameObject go)
    {
        if (go.GetComponent<Renderer>() == null) go.AddComponent<Renderer>();
    }
}

public class tk2dBaseSprite : MonoBehaviour, IRenderBounds
{
    public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

    /// <summary>Nominal size of a sprite of a blank collection, in world units before scaling.</summary>
    public static readonly Vector2 BlankSpriteSize = new Vector2(64, 64);

    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] int _spriteId;
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;

    public tk2dSpriteCollectionData Collection
    {
        get { return collection ?? tk2dSpriteCollectionData.blank; }
        set { collection = value; }
    }
    public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }

    public void SetSprite(int newSpriteId) { _spriteId = newSpriteId; }
    public void SetSprite(string spriteName) { _spriteId = GetSpriteIdByName(spriteName); }
    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) { collection = newCollection; _spriteId = newSpriteId; }
    public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName) { collection = newCollection; SetSprite(spriteName); }
    public int GetSpriteIdByName(string spriteName) { return Collection.GetSpriteIdByName(spriteName); }
    public tk2dSpriteDefinition GetCurrentSpriteDef() { return Collection.Definition(_spriteId); }

    /// <summary>Local-space bounds (sprite scale applied, transform not).</summary>
    public virtual Bounds GetBounds()
    {
        // The bounds come from the fixed 64 x 64 nominal size times scale, not from the geometry
        // of the sprite definition as in tk2d.
        var s = Vector3.Scale(new Vector3(BlankSpriteSize.x, BlankSpriteSize.y, 0), _scale);
        return new Bounds(Vector3.zero, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
    }
    public Bounds GetUntrimmedBounds() { return GetBounds(); }
    /// <summary>
    /// Empty here, while tk2d rebuilds the sprite's mesh in Build and ForceBuild.
    /// </summary>
    public void Build() { }
    public void ForceBuild() { }
    public void Commit() { }

    Bounds IRenderBounds.LocalBounds { get { return GetBounds(); } }
    internal override void OnAttached() { Tk2dLayout.EnsureRenderer(gameObject); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] Vector2 _dimensions = new Vector2(50, 50);
    [SerializeField] Anchor _anchor = Anchor.LowerLeft;
    public float borderLeft = 0.2f, borderRight = 0.2f, borderTop = 0.2f, borderBottom = 0.2f;

    public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }
    public Anchor anchor { get { return _anchor; } set { _anchor = value; } }

    public void SetBorder(float left, float bottom, float right, float top)
    {
        borderLeft = left; borderBottom = bottom; borderRight = right; borderTop = top;
    }

    public override Bounds GetBounds()
    {
        float w = Math.Abs(_dimensions.x * scale.x), h = Math.Abs(_dimensions.y * scale.y);
        int a = (int)_anchor;
        return new Bounds(Tk2dLayout.Offset(a % 3, a / 3, w, h), new Vector3(w, h, 0));
    }
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public string name;
    public float fps = 30;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

public class tk2dSpriteAnimation : UnityEngine.Object
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

/// <summary>A clip not in <c>anim</c> is made up: 5 frames of the sprite named like the clip, at 10 fps.</summary>
public class tk2dAnimatedSprite : tk2dSprite
{
    public tk2dSpriteAnimation anim;
    [NonSerialized] tk2dSpriteAnimationClip current;
    [NonSerialized] float startedAt;

    public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
    public float ClipTimeSeconds { get { return current == null ? 0 : UnityEngine.Time.time - startedAt; } }

    public void Play(string clipName) { Play(clipName, 0f); }
    public void Play(string clipName, float clipStartTime)
    {
        current = (anim != null ? anim.clips.FirstOrDefault(c => c.name == clipName) : null) ?? BlankClip(clipName);
        startedAt = UnityEngine.Time.time - clipStartTime;
        if (current.frames.Length > 0) spriteId = current.frames[0].spriteId;
    }

    tk2dSpriteAnimationClip BlankClip(string clipName)
    {
        int id = GetSpriteIdByName(clipName);
        var frames = Enumerable.Range(0, 5).Select(i => new tk2dSpriteAnimationFrame { spriteCollection = Collection, spriteId = id }).ToArray();
        return new tk2dSpriteAnimationClip { name = clipName, fps = 10, frames = frames };
    }
}

[Serializable]
public class tk2dBatchedSprite
{
    public string name = "";
    public int spriteId;
    public Color color = Color.white;
}

public class tk2dStaticSpriteBatcher : MonoBehaviour
{
    public tk2dBatchedSprite[] batchedSprites = new tk2dBatchedSprite[0];
}

/// <summary>Bounds: CharWidth per character of the longest line by LineHeight per line, times scale, placed by anchor.</summary>
public class tk2dTextMesh : MonoBehaviour, IRenderBounds
{
    public const float CharWidth = 20f, LineHeight = 40f;

    [SerializeField] string _text = "";
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] TextAnchor _anchor = TextAnchor.LowerLeft;
    [SerializeField] int _maxChars = 16;
    [SerializeField] tk2dFontData _font;

    public string text { get { return _text; } set { _text = value ?? ""; } }
    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public TextAnchor anchor { get { return _anchor; } set { _anchor = value; } }
    public int maxChars { get { return _maxChars; } set { _maxChars = value; } }
    public tk2dFontData font { get { return _font; } set { _font = value; } }

    /// <summary>
    /// Empty here, while tk2d rebuilds the text's geometry on Commit; GetBounds below reads the
    /// text directly.
    /// </summary>
    public void Commit() { }
    public void ForceBuild() { }

    public Bounds GetBounds()
    {
        var lines = _text.Split('\n');
        float w = Math.Abs(lines.Max(l => l.Length) * CharWidth * _scale.x), h = Math.Abs(lines.Length * LineHeight * _scale.y);
        if (_text.Length == 0) w = h = 0;
        int a = (int)_anchor;
        return new Bounds(Tk2dLayout.Offset(a % 3, 2 - a / 3, w, h), new Vector3(w, h, 0));
    }

    Bounds IRenderBounds.LocalBounds { get { return GetBounds(); } }
    internal override void OnAttached() { Tk2dLayout.EnsureRenderer(gameObject); }
}
