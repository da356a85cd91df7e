using UnityEngine;

/// <summary>
/// Plays a particle effect on a map button and fills in its reward label.
/// </summary>
public class UIMapButtonParticle : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem particle;
	[SerializeField]
	private bool AutoEnableEffect;

	private void Start()
	{
		// The button named "btnFBLike" is hidden for good, skipping particle setup, when the
		// stored flag under this key is true.
		if (base.gameObject.name == "btnFBLike" && SaveManager.GetBool("jp2_lajkowal_male_strony", false))
		{
			base.gameObject.SetActive(false);
			return;
		}
		this.InitParticle();
		if (this.AutoEnableEffect)
		{
			this.SetParticleEffect(true);
		}
	}

	private void OnEnable()
	{
		// Fills the child reward label with ACTION_REWARD each time the button is enabled.
		Transform lblReward = base.transform.Find("lblReward");
		if (lblReward != null && lblReward.GetComponent<UILabel>() != null)
		{
			lblReward.GetComponent<UILabel>().text = SaveManager.DefaultValues.ACTION_REWARD.ToString();
		}
	}

	public void InitParticle()
	{
		// Needs at least one ParticleSystem under this object, including inactive ones, or
		// indexing [0] throws.
		this.particle = base.gameObject.GetComponentsInChildren<ParticleSystem>(true)[0];
	}

	/// <summary>
	/// Looks up the particle on first use; it turns the object and emission on or off and calls
	/// Play only when enabling.
	/// </summary>
	public void SetParticleEffect(bool enabled)
	{
		if (this.particle == null)
		{
			this.InitParticle();
		}
		if (this.particle != null)
		{
			this.particle.gameObject.SetActive(enabled);
			this.particle.GetComponent<ParticleSystemRenderer>().material.renderQueue = 3002;
			this.particle.GetComponent<ParticleSystem>().playbackSpeed = 2.5f;
			this.particle.GetComponent<ParticleSystem>().enableEmission = enabled;
			if (enabled)
			{
				this.particle.GetComponent<ParticleSystem>().Play();
			}
		}
	}
}
