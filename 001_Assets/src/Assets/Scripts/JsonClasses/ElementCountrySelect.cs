using UnityEngine;

// A row of the country list (ScreenCountrySelect): shows the country's name; tapping it picks the country
// for registration and moves on to the log-in screen. The row of the guessed country blinks once the list
// has scrolled to it.
[AddComponentMenu("")]
public class ElementCountrySelect : ElementCountry
{
	public static CountryEntry flashCountry;

	public QUALARAText countryName;
	public QUALARAButton button;

	const float flashSeconds = 1f;
	float flashTimer;

	public override void OnJsonSpawn()
	{
		if (countryName != null)
		{
			countryName.SetText(CountryName.id);
		}
		if (button != null)
		{
			button.clickCallback += Clicked;
		}
	}

	public override void OnDespawn()
	{
		if (button != null)
		{
			button.clickCallback -= Clicked;
		}
	}

	public override void PoolUpdate()
	{
		if (flashCountry != null && flashCountry.CountryId == CountryId)
		{
			flashCountry = null;
			flashTimer = flashSeconds;
		}
		if (flashTimer > 0f && countryName != null)
		{
			flashTimer -= Time.deltaTime;
			countryName.gameObject.SetActive(flashTimer <= 0f || ((int)(flashTimer * 8f)) % 2 == 0);
		}
	}

	void Clicked()
	{
		ScreenCountrySelect.country_id = (int)CountryId;
		ScreenStack.ChangeScreen<ScreenLogin>(true, true);
	}
}
