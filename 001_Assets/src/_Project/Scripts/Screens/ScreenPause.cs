/*
 * Shows a pause overlay at dialog depth. Restart is hidden and left unwired during a competition,
 * and OnDespawn repeats that check so it removes only the handler it added.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenPause : PoolScreen
{
	public QUALARAButton resume;

	public QUALARAButton restart;

	public QUALARAButton quit;

	public ScreenPause()
	{
		depth = new Depth(Depth.DepthEnum.Dialog);
	}

	public override void OnScreenSpawn()
	{
		resume.clickCallback += ResumeClicked;
		if (!RaceManager.instance.inCompetition)
		{
			((Component)restart).gameObject.SetActive(true);
			restart.clickCallback += RestartClicked;
		}
		else
		{
			((Component)restart).gameObject.SetActive(false);
		}
		quit.clickCallback += QuitClicked;
	}

	public override void OnDespawn()
	{
		resume.clickCallback -= ResumeClicked;
		if (!RaceManager.instance.inCompetition)
		{
			restart.clickCallback -= RestartClicked;
		}
		quit.clickCallback -= QuitClicked;
	}

	/// <summary>
	/// Calls RaceManager.Pause and then pops this overlay off the screen stack.
	/// </summary>
	private void ResumeClicked()
	{
		RaceManager.instance.Pause();
		ScreenStack.BackButtonClicked();
	}

	/// <summary>
	/// Pops the overlay before asking RaceManager to restart.
	/// </summary>
	private void RestartClicked()
	{
		ScreenStack.BackButtonClicked();
		RaceManager.instance.Restart();
	}

	private void QuitClicked()
	{
		RaceManager.instance.Quit();
	}
}
