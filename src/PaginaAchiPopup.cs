/*
 * Holds the parts of the achievement popup that AchievementSectionFSM fills in and listens to.
 */
using UnityEngine;

public class PaginaAchiPopup : MonoBehaviour
{
    public tk2dTextMesh titoloAchi;
    public tk2dTextMesh creditiPiu;
    public tk2dTextMesh descrizioneAchi;
    public GameObject toccaPerContinuare;
    public ButtonBehaviour button;
    public GameObject toBounce;
    public FacebookPostManager facebook;
}
