/*
 * Builds a horizontal row of page dots centred on this object from one template sprite and
 * highlights the current page. Initialize must run before SetPage: it creates the clones, fills
 * indicators and marks page 0 active, and SetPage then only swaps the two colours.
 */
using UnityEngine;

public class PageIndicator : MonoBehaviour
{
    public GameObject actualPageIndicator;
    private float indicatorWidth;
    private GameObject[] indicators;
    public float pageIndicatorGap = 20.0f;
    public int ActualPageIndex { get; private set; }

    public Color activeIndicatorColor;
    public Color inactiveIndicatorColor;

    public void Initialize(int pageNum)
    {
        indicatorWidth = actualPageIndicator.renderer.bounds.size.x;

        float totalSpace = indicatorWidth * pageNum + pageIndicatorGap * (pageNum - 1);

        // The row spans every dot plus the gaps between them. With a dot width of 10, a gap of 20
        // and 3 pages, the span is 70, so the first centre is -35 + 5 = -30 and the next dots land
        // at 0 and 30.
        float offset = ((-totalSpace) / 2.0f) + indicatorWidth / 2.0f;

        actualPageIndicator.transform.localPosition = Vector3.right * offset;

        indicators = new GameObject[pageNum];
        indicators[0] = actualPageIndicator;

        for (int i = 1; i < pageNum; i++)
        {
            offset += indicatorWidth + pageIndicatorGap;
            GameObject obj = Instantiate(actualPageIndicator) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.right * offset;

            indicators[i] = obj;
            obj.GetComponent<tk2dSprite>().color = inactiveIndicatorColor;

        }
        SetPage(0);
    }

    public void SetPage(int pageIndex)
    {
        // An index outside the row is ignored and leaves the current page unchanged.
        if (pageIndex >= 0 && pageIndex < indicators.Length)
        {
            indicators[ActualPageIndex].GetComponent<tk2dSprite>().color = inactiveIndicatorColor;
            ActualPageIndex = pageIndex;
            indicators[ActualPageIndex].GetComponent<tk2dSprite>().color = activeIndicatorColor;
        }
    }
}
