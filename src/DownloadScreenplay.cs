/*
 * Plays scripted two-figure dialog scenes as Unity coroutines that drive a DownloadScreen
 * component on the same GameObject. Each SceneN method looks up that component and fades in a
 * background by key. It then sets up the figures, shows them with AppearFigures, and alternates
 * speaking beats. In each beat one side's dialog opens, the speaker's pose, face, mouth and
 * usually an effect are set, a text key goes to the talk call, and the coroutine waits until that
 * dialog reports it has been read. Each scene ends by hiding everything, fading the background out
 * and waiting through the fade.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Keeps no state besides the cached DownloadScreen reference. Nothing in the class requires one
/// scene to run before another, because every scene fetches the component again and begins with its
/// own background fade-in.
/// </summary>
public class DownloadScreenplay : MonoBehaviour
{
    /// <summary>
    /// Reassigned at the start of every scene, so no scene reads it before setting it. Scenes
    /// running at the same time would all store the same value, because each one looks up the
    /// component on the same GameObject.
    /// </summary>
    DownloadScreen ds;
    /// <summary>
    /// Must be run through StartCoroutine or yielded from another coroutine. Calling it directly
    /// only builds the iterator and runs none of its steps. Its fixed delays add up to 9.5 seconds
    /// (2.0 + nine waits of 0.5 + 1.0 + 2.0), plus however long the four lines take to read.
    /// </summary>
    public IEnumerator Scene1()
    {
        // GetComponent returns null when the GameObject has no DownloadScreen. In that case the
        // first ds call below throws a NullReferenceException and the coroutine ends there.
        ds = this.GetComponent<DownloadScreen>();
        ds.FadeInBackground("Bg01-1_1024_1024");
        // Lets the background fade run before any figure appears. WaitForSeconds counts scaled
        // time, so with Time.timeScale at 0 the scene stalls at every timed wait.
        yield return new  WaitForSeconds(2.0f);
        // Both figures get their starting pose and face before AppearFigures shows them, so they
        // enter already in the Base pose.
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.RFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.AppearFigures();
        yield return new  WaitForSeconds(0.5f);
        // The left box is opened alone, and the 0.5-second wait after it separates the opening of
        // the box from the first line put into it.
        ds.LDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        // Effect, expression and text key are all issued in the same frame, so the figure already
        // shows its new look when its line begins.
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Smile, FigureMouths.Alarm);
        ds.LFigureTalk("S1_Wis_Reception_1_1");
        // WaitUntil checks the lambda once per frame and resumes the scene on the first frame it
        // returns true. There is no timeout, so the scene holds here for as long as the reader
        // takes.
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        // After the line is read, and before the box closes, the speaker is put back into the Base
        // pose with FigureMouths.None.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.None, FigureMouths.None);
        ds.LDialogDisappear();
        // The wait after a box closes and the wait after the next box opens mean every hand-over
        // between speakers costs 1 second of fixed time on top of reading time.
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Alarm, FigureMouths.Alarm);
        ds.RFigureTalk("S1_Laura_Reception_1_2");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        // The right figure keeps its Sigh pose and Alarm face after its line and only swaps the
        // mouth, so that look stays on screen while the left side speaks next.
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Alarm, FigureMouths.Upset);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.None, FigureMouths.Smile);
        ds.LFigureTalk("S1_Wis_Reception_1_3");
        yield return  new WaitUntil(() => ds.LDialogIsRead());
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.None, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_1_4");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Smile, FigureMouths.None);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        // DisappearAll is followed by 1 second before the background starts fading out.
        ds.DisappearAll();
        yield return new  WaitForSeconds(1.0f);
        ds.FadeOutBackground();
        // Keeps the coroutine alive through the background fade, so a caller doing yield return
        // StartCoroutine(Scene1()) resumes only once the fade has had its 2 seconds.
        yield return new  WaitForSeconds(2.0f);

    }
    /// <summary>
    /// Same structure as Scene1 with another background key, but here the right side speaks first.
    /// Fixed delays total 8.5 seconds: 2.0, seven waits of 0.5, then 1.0 and 2.0.
    /// </summary>
    public IEnumerator Scene2()
    {
        ds = this.GetComponent<DownloadScreen>();
        ds.FadeInBackground("Bg03-1_1024_1024");
        yield return new  WaitForSeconds(2.0f);
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.AppearFigures();
        yield return new  WaitForSeconds(0.5f);
        // The right box opens first, so the first line of this scene goes through RFigureTalk.
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Smile, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_1_5");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Smile, FigureMouths.None);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Sweat, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Embarrass, FigureMouths.Embarrass);
        ds.LFigureTalk("S1_Wis_Reception_1_6");
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        // No mouth reset comes before this box closes, so the left figure keeps its Embarrass look
        // into the next beat.
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.Embarrass);
        ds.RFigureFX(FigureFXs.Sigh, 0f);
        ds.RFigureTalk("S1_Laura_Reception_1_7");
        yield return  new WaitUntil(() => ds.RDialogIsRead() );
        // These left-figure calls come after the right line is read but before the right box
        // closes, so the listener changes while the speaker's box is still on screen.
        ds.LFigureFX(FigureFXs.Sweat, 0f);
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.None);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.DisappearAll();
        yield return new  WaitForSeconds(1.0f);
        ds.FadeOutBackground();
        yield return new  WaitForSeconds(2.0f);

    }
    /// <summary>
    /// Has two lines, one per side, so its fixed delays are 2.0 + five waits of 0.5 + 1.0 + 2.0 =
    /// 7.5 seconds.
    /// </summary>
    public IEnumerator Scene3()
    {
        ds = this.GetComponent<DownloadScreen>();
        ds.FadeInBackground("Bg01-1_1024_1024");
        yield return new  WaitForSeconds(2.0f);
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.RFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.AppearFigures();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Alarm, FigureMouths.Alarm);
        ds.LFigureTalk("S1_Wis_Reception_2_1");
        // Same unbounded wait as the other beats: the right box does not open until this line
        // counts as read.
        yield return new WaitUntil(() => ds.LDialogIsRead());
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Alarm, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.None, FigureMouths.Alarm);
        ds.RFigureTalk("S1_Laura_Reception_2_2");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.None, FigureMouths.None);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.DisappearAll();
        yield return new  WaitForSeconds(1.0f);
        ds.FadeOutBackground();
        yield return new  WaitForSeconds(2.0f);
    }
    
    /// <summary>
    /// First scene in which one speaker delivers two keys in a row without the box closing between
    /// them.
    /// </summary>
    public IEnumerator Scene4()
    {
        ds = this.GetComponent<DownloadScreen>();
        ds.FadeInBackground("Bg02-1_1024_1024");
        yield return new  WaitForSeconds(2.0f);
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.RFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.AppearFigures();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Alarm, FigureMouths.Alarm);
        ds.LFigureTalk("S1_Wis_Reception_2_3");
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.Smile);
        ds.LFigureTalk("S1_Wis_Reception_2_4");
        // This second wait relies on LDialogIsRead going back to false once LFigureTalk starts the
        // new key. Otherwise it would pass on its first check.
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Sigh, 0f);
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Alarm, FigureMouths.Alarm);         
        ds.RFigureTalk("S1_Laura_Reception_2_5");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Alarm, FigureMouths.Upset);     
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Embarrass, FigureMouths.Embarrass);
        ds.LFigureTalk("S1_Wis_Reception_2_6");
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        // The left figure is changed after the right box has opened and before the right line
        // starts, so the listener's look shifts at the start of the right beat.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.None);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Boast, FigureFaces.None,FigureMouths.Alarm);
        ds.RFigureTalk("S1_Laura_Reception_2_7");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Boast, FigureFaces.None,FigureMouths.Boast);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.Embarrass);
        ds.LFigureTalk("S1_Wis_Reception_2_8");
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        // The right figure's mouth is reset after the left line is read but before the left box
        // closes, so it happens while the left box is still shown.
        ds.RFigureChange(FigurePoses.Boast, FigureFaces.None, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.DisappearAll();
        yield return new  WaitForSeconds(1.0f);
        ds.FadeOutBackground();
        yield return new  WaitForSeconds(2.0f);

    }
    /// <summary>
    /// Seven lines that alternate strictly between right and left, starting and ending on the
    /// right, with one line per opening of a box.
    /// </summary>
    public IEnumerator Scene5()
    {
        ds = this.GetComponent<DownloadScreen>();
        ds.FadeInBackground("Bg04-1_1024_1024");
        yield return new  WaitForSeconds(2.0f);
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.RFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.AppearFigures();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Base, FigureFaces.Alarm, FigureMouths.Alarm);
        ds.RFigureTalk("S1_Laura_Reception_3_1");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Base, FigureFaces.None, FigureMouths.Alarm);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Smile, FigureMouths.Smile);
        ds.LFigureTalk("S1_Wis_Reception_3_2");
        yield return new WaitUntil(() => ds.LDialogIsRead());
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        // This beat has no effect call, so only the pose, face and mouth change before the line.
        ds.RFigureChange(FigurePoses.Base, FigureFaces.Upset, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_3_3");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Base, FigureFaces.Upset, FigureMouths.None);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Sweat, 0f);
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.Smile);
        ds.LFigureTalk("S1_Wis_Reception_3_4");
        yield return new WaitUntil(() => ds.LDialogIsRead());
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.None, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_3_5");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.None, FigureMouths.None);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Sweat, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Alarm, FigureMouths.Alarm);
        ds.LFigureTalk("S1_Wis_Reception_3_6");
        yield return new WaitUntil(() => ds.LDialogIsRead());
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Alarm, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Smile, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_3_7");
        yield return  new WaitUntil(() => ds.RDialogIsRead() );
        // The left figure's closing look is set once the last right line is read and before the
        // right box closes. It stays in place through DisappearAll.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.Embarrass);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.DisappearAll();
        yield return new  WaitForSeconds(1.0f);
        ds.FadeOutBackground();
        yield return new  WaitForSeconds(2.0f);
    }

    /// <summary>
    /// Nine keys in eight box openings. The right box holds two lines in a row (4_7 and 4_8) before
    /// it closes.
    /// </summary>
    public IEnumerator Scene6()
    {
        ds = this.GetComponent<DownloadScreen>();
        ds.FadeInBackground("Bg05-1_1024_1024");
        yield return new  WaitForSeconds(2.0f);
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.RFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.AppearFigures();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Smile, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_4_1");
        yield return  new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Smile, FigureMouths.None);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        // The expression is set before the effect here. Both calls fall in the same frame as the
        // talk call below.
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Smile, FigureMouths.Alarm);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureTalk("S1_Wis_Reception_4_2");
        yield return new WaitUntil(() => ds.LDialogIsRead());
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Sigh, 0f);
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Upset, FigureMouths.Alarm);
        ds.RFigureTalk("S1_Laura_Reception_4_3");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Upset, FigureMouths.Upset);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Embarrass, FigureMouths.Smile);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureTalk("S1_Wis_Reception_4_4");
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Embarrass, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureChange(FigurePoses.Boast, FigureFaces.None, FigureMouths.Boast);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureTalk("S1_Laura_Reception_4_5");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        // No reset after this line, so the right figure keeps the Boast pose and mouth while the
        // left side speaks.
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Alarm, FigureMouths.Alarm);
        ds.LFigureTalk("S1_Wis_Reception_4_6");
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        // Resets the left figure right after the right box opens, so it is back in Base with no
        // face or mouth set before the right line starts.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.None, FigureMouths.None);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.None, FigureMouths.Embarrass);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureTalk("S1_Laura_Reception_4_7");
        yield return  new WaitUntil(() => ds.RDialogIsRead() );
        // Between the two right lines the pose, face and effect change while the box stays open.
        // The wait for 4_8 again relies on the read flag clearing once the new key starts.
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Embarrass, FigureMouths.Embarrass);
        ds.RFigureFX(FigureFXs.Sigh, 0f);
        ds.RFigureTalk("S1_Laura_Reception_4_8");
        yield return  new WaitUntil(() => ds.RDialogIsRead() );
        // The right figure's last look is set in two steps: an Alarm mouth as its box closes, then
        // an Upset mouth once the left box has opened.
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Boast, FigureMouths.Alarm);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureChange(FigurePoses.Sigh, FigureFaces.Boast, FigureMouths.Upset);
        ds.LFigureFX(FigureFXs.Sweat, 0f);
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Embarrass, FigureMouths.Alarm);
        ds.LFigureTalk("S1_Wis_Reception_4_9");
        yield return  new WaitUntil(() => ds.LDialogIsRead() );
        // The left figure ends in Base with a Smile face, and that look is what DisappearAll
        // hides.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.DisappearAll();
        yield return new  WaitForSeconds(1.0f);
        ds.FadeOutBackground();
        yield return new  WaitForSeconds(2.0f);
    }
    /// <summary>
    /// Has the longest runs of one speaker: left keys 5_2 and 5_3 share one box opening, and right
    /// keys 5_4, 5_5 and 5_6 share the next.
    /// </summary>
    public IEnumerator Scene7()
    {
        ds = this.GetComponent<DownloadScreen>();
        ds.FadeInBackground("Bg06-1_1024_1024");
        yield return new  WaitForSeconds(2.0f);
        ds.LFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.RFigureSet(FigurePoses.Base, FigureFaces.None);
        ds.AppearFigures();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Base, FigureFaces.Alarm, FigureMouths.Alarm);
        ds.RFigureTalk("S1_Laura_Reception_5_1");
        yield return  new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Base, FigureFaces.None, FigureMouths.Alarm);
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.LFigureChange(FigurePoses.HandUp, FigureFaces.Smile, FigureMouths.Alarm);
        ds.LFigureTalk("S1_Wis_Reception_5_2");
        yield return new WaitUntil(() => ds.LDialogIsRead());
        // The right figure is reset between the two left lines while the left box stays open, so
        // the listener changes between lines rather than at a box switch.
        ds.RFigureChange(FigurePoses.Base, FigureFaces.None, FigureMouths.None);
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.Smile);
        ds.LFigureTalk("S1_Wis_Reception_5_3");
        yield return new WaitUntil(() => ds.LDialogIsRead());
        ds.LFigureChange(FigurePoses.Base, FigureFaces.None, FigureMouths.None);
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Alarm, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_5_4");
        yield return new WaitUntil(() => ds.RDialogIsRead());
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.None, FigureMouths.Alarm);
        ds.RFigureTalk("S1_Laura_Reception_5_5");
        yield return new WaitUntil(() =>  ds.RDialogIsRead());
        // The left figure's look is changed between the second and third right lines, with the
        // right box still open.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Alarm, FigureMouths.None);
        ds.RFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.Smile);
        ds.RFigureTalk("S1_Laura_Reception_5_6");
        yield return new WaitUntil(() =>  ds.RDialogIsRead());
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Alarm, FigureMouths.Embarrass);
        ds.LFigureFX(FigureFXs.Sweat, 0f);
        ds.LFigureTalk("S1_Wis_Reception_5_7");
        yield return new WaitUntil(() => ds.LDialogIsRead());
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.RDialogAppear();     
        yield return new  WaitForSeconds(0.5f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Alarm, FigureMouths.Smile);
        ds.RFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureTalk("S1_Laura_Reception_5_8");
        // This left change is issued after RFigureTalk but before the wait. It takes effect as the
        // right line starts, not after the line is read.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.None, FigureMouths.None);
        yield return  new WaitUntil(() => ds.RDialogIsRead() );
        ds.RDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.LDialogAppear();
        yield return new  WaitForSeconds(0.5f);
        // Both figures are set to smile in the same frame as the last left line starts, and they
        // keep that look until DisappearAll.
        ds.LFigureChange(FigurePoses.Base, FigureFaces.Smile, FigureMouths.Smile);  
        ds.LFigureFX(FigureFXs.Emphasize, 0f);
        ds.RFigureChange(FigurePoses.Cheer, FigureFaces.Smile, FigureMouths.Smile);  
        ds.LFigureTalk("S1_Wis_Reception_5_9");
        yield return new WaitUntil(() =>  ds.LDialogIsRead());
        ds.LDialogDisappear();
        yield return new  WaitForSeconds(0.5f);
        ds.DisappearAll();
        yield return new  WaitForSeconds(1.0f);
        // The fade-out is followed by the same 2-second wait as in every other scene, so the
        // coroutine ends only after the fade.
        ds.FadeOutBackground();
        yield return new  WaitForSeconds(2.0f);

    }
}
