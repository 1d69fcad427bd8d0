/*
 * Picks a dice number, writes it to the shared blackboard as "Dice", and starts whichever
 * roulette-style component on this object is idle. On pool load it sets a day-based number without
 * starting anything. The parameterless Play rolls a random number and, in co-op mode, sends it for
 * furniture or field deco identities. Play(int) runs the animation for a given number without
 * sending anything.
 */
using UnityEngine;

public class TraitPropFXDice : TraitPropFX 
{
    public int rangeMin;
    public int rangeMax;
    public string simulateAnimEventOnLoad;

    protected override void OnLoadPool() 
    {
        globalCoordination = false;
        base.OnLoadPool();
        // Maps the day of the month into the range, for example rangeMin 1, rangeMax 6, day 17: 17
        // % 6 = 5, plus 1 gives 6.
        SetDiceNumber(System.DateTime.Now.Day % (rangeMax - rangeMin + 1) + rangeMin);

        // 컵홀더 테스트때 작성된 임시 코드
        if (!string.IsNullOrEmpty(simulateAnimEventOnLoad))
        {
            TraitPropFXAnimTouch animTouch = GetComponent<TraitPropFXAnimTouch>();
            if (animTouch != null)
            {
                animTouch.anim.GetComponent<TraitPropAnimEvents>().SimulateEvent(simulateAnimEventOnLoad);
            }
            TraitPropFXAnimSeqTouch animSeqTouch = GetComponent<TraitPropFXAnimSeqTouch>();
            if (animSeqTouch != null)
            {
                animSeqTouch.anim.GetComponent<TraitPropAnimEvents>().SimulateEvent(simulateAnimEventOnLoad);
            }
        }
    }

    [ContextMenu("Play")]
    public override void Play() 
    {
        // Random.Range excludes its integer upper bound, so the +1 lets rangeMax be rolled.
        int number = UnityEngine.Random.Range(rangeMin, rangeMax + 1);
        
        bool is_play = Play(number);

        // The number is sent only when an animation actually started.
        if (is_play && GameManager.CurrentMode == GameMode.CoOp)
        {
            // Identifier가 존재하는 PropFX에 대해 다이스 정보를 호스트에 전달
            Identity id = this.GetComponentInParent<Identity>();
            if (id != null)
            {
                if (id.instanceID.idType == IdentifierType.Furniture)
                {
                    NetworkHelper.P2P.SendFurnitureDice(0L, id.instanceID.id, number);
                }
                else if (id.instanceID.idType == IdentifierType.FieldDeco)
                {
                    NetworkHelper.P2P.SendFieldDecoDice(0L, id.instanceID.id, number);
                }
            }
        }
    }

    /// <summary>
    /// Tries AnimTouch, then AnimSeqTouch, then Rotor, and the first one present and not playing
    /// wins. It returns false when all are missing or busy. The rotor branch receives the number as
    /// its final angle and does not write the blackboard.
    /// </summary>
    public bool Play(int number) 
    {
        TraitPropFXAnimTouch roulette = GetComponent<TraitPropFXAnimTouch>();
        if (roulette != null && !roulette.IsPlaying())
        {
            SetDiceNumber(number);

            roulette.Play();

            return true;
        }

        TraitPropFXAnimSeqTouch rouletteSeq = GetComponent<TraitPropFXAnimSeqTouch>();
        if (rouletteSeq != null && !rouletteSeq.IsPlaying())
        {
            SetDiceNumber(number);

            rouletteSeq.Play();

            return true;
        }

        TraitPropFXRotor dicerotor = GetComponent<TraitPropFXRotor>();
        if (dicerotor != null && !dicerotor.IsPlaying())
        {
            dicerotor.Play(number);

            return true;
        }

        return false;
    }

    void SetDiceNumber(int number)
    {
        // This is the same blackboard that SelectAnimClip and SelectParticle evaluate selectIf
        // expressions against.
        ManagerBase<DataManager>.Instance.Blackboard.SetVar("Dice", new BehaviorTree.PrimitiveVariable(new BehaviorTree.IntValue(number)));
    }

    [ContextMenu("Stop")]
    public override void Stop() 
    {
        // Only the two animation components are stopped; a rotor spin runs to its end.
        TraitPropFXAnimTouch roulette = GetComponent<TraitPropFXAnimTouch>();
        if (roulette != null)
        {
            roulette.Stop();
        }

        TraitPropFXAnimSeqTouch rouletteSeq = GetComponent<TraitPropFXAnimSeqTouch>();
        if (rouletteSeq != null)
        {
            rouletteSeq.Stop();
        }
    }
}
