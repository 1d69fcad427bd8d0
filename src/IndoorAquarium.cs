/*
 * Switches an indoor aquarium between three grade variants, each a sea tank and a river tank, with
 * one camera per tank. SetCurrentGrade shows the chosen pair, hides the other two and records them
 * as the current tanks. The getters then read the collider, feed animation and feed object from
 * those current tanks through their AquariumTank component. ActiveCamera and DeactiveCamera switch
 * the camera view separately from the tank state.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class IndoorAquarium : MonoBehaviour
{
    public Transform seaTank_1;
    public Transform riverTank_1;

    public Transform seaTank_2;
    public Transform riverTank_2;

    public Transform seaTank_3;
    public Transform riverTank_3;

    public Transform seaCamera_1;
    public Transform riverCamera_1;
    
    public Transform seaCamera_2;
    public Transform riverCamera_2;

    public Transform seaCamera_3;
    public Transform riverCamera_3;

    /// <summary>
    /// Set only by SetCurrentGrade, so the getters below need it to have been called with 1, 2 or 3
    /// first.
    /// </summary>
    Transform currentSea;
    Transform currentRiver;

    /// <summary>
    /// A grade other than 1, 2 or 3 matches no branch, so no tank is toggled and the current tanks
    /// keep their previous values.
    /// </summary>
    public void SetCurrentGrade(int grade)
    {
        if (grade == 1)
        {
            seaTank_1.gameObject.SetActive(true);
            riverTank_1.gameObject.SetActive(true);
            
            seaTank_2.gameObject.SetActive(false);
            riverTank_2.gameObject.SetActive(false);

            seaTank_3.gameObject.SetActive(false);
            riverTank_3.gameObject.SetActive(false);

            currentSea = seaTank_1;
            currentRiver = riverTank_1;
        }
        else if (grade == 2)
        {
            seaTank_1.gameObject.SetActive(false);
            riverTank_1.gameObject.SetActive(false);

            seaTank_2.gameObject.SetActive(true);
            riverTank_2.gameObject.SetActive(true);
            
            seaTank_3.gameObject.SetActive(false);
            riverTank_3.gameObject.SetActive(false);

            currentSea = seaTank_2;
            currentRiver = riverTank_2;
        }
        else if (grade == 3)
        {
            seaTank_1.gameObject.SetActive(false);
            riverTank_1.gameObject.SetActive(false);

            seaTank_2.gameObject.SetActive(false);
            riverTank_2.gameObject.SetActive(false);

            seaTank_3.gameObject.SetActive(true);
            riverTank_3.gameObject.SetActive(true);

            currentSea = seaTank_3;
            currentRiver = riverTank_3;
        }
    }

    public BoxCollider GetCurrentSeaCollider()
    {
        return currentSea.GetComponent<BoxCollider>();
    }

    public BoxCollider GetCurrentRiverCollider()
    {
        return currentRiver.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Reads feedAnim from the AquariumTank on the current sea tank, so each tank object must carry
    /// that component.
    /// </summary>
    public Animation GetCurrentSeaAnim()
    {
        return currentSea.GetComponent<AquariumTank>().feedAnim;
    }

    public Animation GetCurrentRiverAnim()
    {
        return currentRiver.GetComponent<AquariumTank>().feedAnim;
    }

    public Transform GetCurrentSeaFeed()
    {
        return currentSea.GetComponent<AquariumTank>().feedObj;
    }

    public Transform GetCurrentRiverFeed()
    {
        return currentRiver.GetComponent<AquariumTank>().feedObj;
    }

    /// <summary>
    /// Each camera is on only when both habitat and grade match. For example, River with grade 2
    /// leaves riverCamera_2 as the only camera enabled, and a grade outside 1 to 3 turns all six
    /// off while still enabling the parent.
    /// </summary>
    public void ActiveCamera(FishHabitat habitat, int grade)
    {
        seaCamera_1.parent.gameObject.SetActive(true);

        seaCamera_1.gameObject.SetActive(habitat == FishHabitat.Sea && grade == 1);
        riverCamera_1.gameObject.SetActive(habitat == FishHabitat.River && grade == 1);

        seaCamera_2.gameObject.SetActive(habitat == FishHabitat.Sea && grade == 2);
        riverCamera_2.gameObject.SetActive(habitat == FishHabitat.River && grade == 2);

        seaCamera_3.gameObject.SetActive(habitat == FishHabitat.Sea && grade == 3);
        riverCamera_3.gameObject.SetActive(habitat == FishHabitat.River && grade == 3);
    }

    /// <summary>
    /// Turns off the same parent object that ActiveCamera enables and leaves the flags on the
    /// individual cameras as they were.
    /// </summary>
    public void DeactiveCamera()
    {
        seaCamera_1.parent.gameObject.SetActive(false);
    }
}
