/*
 * Waits frame by frame until the given character is idle, idle-look-at, walking, running or
 * talking with its emotion state at DEFAULT, then runs the wrapped routine or action and passes
 * its yields on. A check made in any other state leaves quit false, so a character that stays in
 * another state keeps this job waiting and, under JobManager, holds back every job queued after
 * it.
 */
using System.Collections;

public class WaitForCharacterIdleJob : IJob
{
    private CharacterBase character;
    private IJob job;

    private WaitForCharacterIdleJob()
    {

    }

    public WaitForCharacterIdleJob(CharacterBase character, IEnumerator routine)
    {
        job = new WrapperJob(routine);
        this.character = character;
    }

    public WaitForCharacterIdleJob(CharacterBase character, Core.Action handler)
    {
        job = new LambdaJob(handler);
        this.character = character;
    }

    public IEnumerator Do()
    {
        bool quit = false;

        do
        {
            switch (character.GetCurrentCharacterState())
            {
                case E_CHARACTER_STATE.IDLE:
                case E_CHARACTER_STATE.IDLE_LOOK_AT:
                case E_CHARACTER_STATE.WALK:
                case E_CHARACTER_STATE.RUN:
                case E_CHARACTER_STATE.TALKING:
                    quit = character.GetEmotionState() == E_EMOTION_STATE.DEFAULT;
                    break;
            }
            if(!quit)
                yield return null;
        } while (!quit);

        IEnumerator routine = job.Do();
        while (routine.MoveNext())
            yield return routine.Current;
    }
}
