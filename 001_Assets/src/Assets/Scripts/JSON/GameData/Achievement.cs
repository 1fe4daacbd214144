/*
 * Builds an achievement's on-screen view when the object is spawned from JSON data. It sets the
 * icon texture from the inherited icon reference and hooks the button click. It turns the
 * inherited scores into fractions of the target score and draws them on one or two pie charts. The
 * click handler added on spawn is removed on despawn, so a reused object does not collect
 * duplicate handlers.
 */
using UnityEngine;

[JsonDataClass(true, true, true)]
public class Achievement : BaseAchievement
{
    [RequiredField]
    public QUALARAImage image_icon;

    [RequiredField]
    public QUALARAButtonBase button_click;

    [RequiredField]
    public QUALARAPieImage pie_progressTop;

    [RequiredField]
    public QUALARAPieImage pie_progressBottom;

    [RequiredField]
    public QUALARAColor color_myProgress;

    [RequiredField]
    public QUALARAColor color_theirProgress;

    public override void OnJsonSpawn()
    {
        image_icon.SetImageTexture(AssetManager.GetAsset<QUALARATextureAsset>((AssetManagerRefStruct)icon, true));

        button_click.clickCallback += Click;

        // Both scores are cast to float so the division keeps its fraction: 30 out of 120 gives
        // 0.25.
        float currentPct = (float)currentScore / (float)targetScore;
        float theirPct = (float)otherScore / (float)targetScore;

        // A negative otherScore means there is no second score to show; zero still counts as a
        // score.
        bool hasTheirScore = otherScore >= 0;

        pie_progressBottom.gameObject.SetActive(hasTheirScore);

        if (hasTheirScore)
        {
            // The user with the higher percentage goes on the bottom
            if (currentPct > theirPct)
            {
                // The larger pie goes underneath so the smaller one on top stays visible: mine 0.6
                // and theirs 0.4 puts 0.6 in my colour at the bottom.
                pie_progressBottom.SetPct(currentPct);
                pie_progressTop.SetPct(theirPct);

                pie_progressBottom.SetColor(color_myProgress.color);
                pie_progressTop.SetColor(color_theirProgress.color);
            }
            else
            {
                // Equal fractions also land here, which puts the other score's pie at the bottom.
                pie_progressBottom.SetPct(theirPct);
                pie_progressTop.SetPct(currentPct);

                pie_progressBottom.SetColor(color_theirProgress.color);
                pie_progressTop.SetColor(color_myProgress.color);
            }
        }
        else
        {
            // With no second score the bottom pie was hidden above, so only this pie shows.
            pie_progressTop.SetPct(currentPct);
            pie_progressTop.SetColor(color_myProgress.color);
        }
    }

    public override void OnDespawn()
    {
        button_click.clickCallback -= Click;
    }

    private void Click()
    {
       
    }
}
