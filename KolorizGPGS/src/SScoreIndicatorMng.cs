/*
 * Shows the score on up to six digit labels that count up toward nGameScore. StartLabelUpdate runs
 * two loops: one adds a point to nGameScore every two seconds, the other steps the shown score
 * toward it every fUpdateInterval and redraws it via SetScore. StopLabelUpdate halts both loops
 * and hides the labels.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;
using TalsaRa;

public class SScoreIndicatorMng : HSingleton<SScoreIndicatorMng>
{
	[Header("Designer Variables")]
	public float fUpdateInterval;
	[Header("Developer Variables")]
	public UnityEngine.Vector4 pBaseColor;
	public UnityEngine.Vector4 pChangeColor;
	[Header("Developer Variables -- ETC --")]
	private int nPlaceIndexer;
	private int nMultiplier;
	private int nPositionIndexer;
	private string sComparedStr;
	private UnityEngine.Color pColor;
	
	public UILabel[] pScoreLabel = new UILabel[6];
	public Transform[] pScoreTransform = new Transform[6];
	public Animation[] pScoreAnimation = new Animation[6];
	private HUserInts pSecurityInt;

	public int nCurrentScore
	{
		get { return pSecurityInt.GetValue(0); }
		set	{ pSecurityInt.SetValue(0, value); }
	}
	public float fLabelInterval;

	void Awake()
	{
		pSecurityInt = new HUserInts(22136, false);
		pSecurityInt.AddValue(0);
		pSecurityInt.SetValue(0, 0);
	}

	void Start()
	{
		pColor = new Color();
	}

	public void StartLabelUpdate()
	{
		StartCoroutine(CorUpdateLabel());
		StartCoroutine(ScoreUpdateBySec());
	}

	public void StopLabelUpdate()
	{
		StopAllCoroutines();

		for (int i = 0; i < pScoreLabel.Length; i++)
		{
			pScoreLabel[i].enabled = false;
		}
	}

	IEnumerator ScoreUpdateBySec()
	{
		while (true)
		{
			yield return null;
			if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
				continue;

			yield return new WaitForSeconds(2.0f);
			HSingleton<SGameSceneSingletonMng>.I.nGameScore++;
		}
	}

	IEnumerator CorUpdateLabel()
	{
		while (true)
		{
			yield return null;
			if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) 
				continue;

			yield return new WaitForSeconds(fUpdateInterval);
			// The step is 6 while the gap is at most 100, otherwise 6 times gap/100. A gap of 450
			// gives 6*4 = 24, and any overshoot is cut back to nGameScore below.
			nCurrentScore += 6 * (((HSingleton<SGameSceneSingletonMng>.I.nGameScore - nCurrentScore) > 100) ? ((HSingleton<SGameSceneSingletonMng>.I.nGameScore - nCurrentScore) / 100) : 1);
			if (nCurrentScore > HSingleton<SGameSceneSingletonMng>.I.nGameScore)
			{
				nCurrentScore = HSingleton<SGameSceneSingletonMng>.I.nGameScore;
			}
			SetScore(nCurrentScore);
		}
	}

	public void SetScore(int nScore)
	{
		nPlaceIndexer = 0;
		nMultiplier = 1;

		// Counts digits and enables one label per digit. For 345 the multiplier goes 1, 10, 100,
		// 1000 and labels 0 to 2 are enabled, leaving nMultiplier 100 and nPlaceIndexer 2. A score
		// of 0 still enables one label.
		while (nCurrentScore / nMultiplier >= 1 || nMultiplier.Equals(1))
		{
			nMultiplier *= 10;
			pScoreLabel[nPlaceIndexer].enabled = true;
			nPlaceIndexer++;
		}
		nMultiplier /= 10;
		nPlaceIndexer--;

		for (int i = nPlaceIndexer; i >= 0; i--)
		{
			// Digits are written from the most significant down: for 345, label 2 gets 3, label 1
			// gets 4 and label 0 gets 5. Only labels whose text changes play the flash effect.
			sComparedStr = (nScore / nMultiplier).ToString();
			if (!pScoreLabel[i].text.Equals(sComparedStr))
			{
				StartCoroutine(CorScoreLabelEffect(pScoreLabel[i], pScoreAnimation[i]));
			}

			pScoreLabel[i].text = sComparedStr;
			nScore -= nMultiplier * (nScore / nMultiplier);
			nMultiplier /= 10;
		}
		
		// Centres the row around x = 0. With three digits, labels 2, 1 and 0 sit at -1, 0 and +1
		// times fLabelInterval.
		nPositionIndexer = nPlaceIndexer / 2;
		if (nPlaceIndexer % 2 == 0)
		{
			for (int i = nPlaceIndexer; i >= 0; i--)
			{
				pScoreTransform[i].localPosition = Vector3.left * fLabelInterval * nPositionIndexer;
				nPositionIndexer--;
			}
		}
		else if (nPlaceIndexer % 2 == 1)
		{
			// An even digit count has no centre slot. With two digits the indexer runs 1 then -1,
			// skipping 0, which places labels at -0.5 and +0.5 intervals.
			nPositionIndexer++;
			for (int i = nPlaceIndexer; i >= 0; i--)
			{
				pScoreTransform[i].localPosition = Vector3.left * fLabelInterval * nPositionIndexer + ((nPositionIndexer > 0) ? Vector3.right * fLabelInterval / 2 : Vector3.left * fLabelInterval / 2);
				nPositionIndexer--;
				if (nPositionIndexer.Equals(0))
				{
					nPositionIndexer--;
				}
			}
		}
	}

	IEnumerator CorScoreLabelEffect(UILabel pLabel, Animation pAnimation)
	{
		// Colours are configured as 0-255 per channel. The change colour holds for the zoom clip's
		// length, then the base colour returns.
		pColor.r = pChangeColor.x / byte.MaxValue;
		pColor.g = pChangeColor.y / byte.MaxValue;
		pColor.b = pChangeColor.z / byte.MaxValue;
		pColor.a = pChangeColor.w / byte.MaxValue;
		pLabel.color = pColor;
		pLabel.effectColor = pColor;

		pAnimation.Play("Score_ZoomInAndOut");

		yield return new WaitForSeconds(pAnimation.GetClip("Score_ZoomInAndOut").length);
		
		pColor.r = pBaseColor.x / byte.MaxValue;
		pColor.g = pBaseColor.y / byte.MaxValue;
		pColor.b = pBaseColor.z / byte.MaxValue;
		pColor.a = pBaseColor.w / byte.MaxValue;
		pLabel.color = pColor;
		pLabel.effectColor = pColor;
	}

	void OnDestroy()
	{
		pScoreAnimation = null;
		pScoreTransform = null;
		pScoreLabel = null;
	}
}
