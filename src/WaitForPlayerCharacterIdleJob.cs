/*
 * Works like the character-specific wait but always watches the local player's avatar, fetched
 * when Do starts, and then runs the wrapped routine or action, passing its yields on.
 */
using System.Collections;

public class WaitForPlayerCharacterIdleJob : IJob
{
    private CharacterBase character;
    private IJob job;

    public WaitForPlayerCharacterIdleJob(IEnumerator routine)
    {
        job = new WrapperJob(routine);
    }

    public WaitForPlayerCharacterIdleJob(Core.Action handler)
    {
        job = new LambdaJob(handler);
    }

    public IEnumerator Do()
    {
        // Looked up when the job starts, not when it is built, so the wait follows whichever
        // avatar character is current at that moment.
        character = ManagerBase<AvatarManager>.Instance.GetMyAvatar().Character;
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
            if (!quit)
                yield return null;
        } while (!quit);

        IEnumerator routine = job.Do();
        while (routine.MoveNext())
            yield return routine.Current;
    }
}
