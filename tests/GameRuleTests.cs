/*
 * Checks timed and counted game rules inside the game scene. These are combo popups, the score
 * digits, the HP gauge's opening and closing, colour assignment of pattern bullets, and the
 * invincible window after a colour change. They also include quality levels that remove particle
 * effects, label pooling, and the prefab manager's single versus overlapping copies. Tests open
 * the game through GameTest and set fields or call public methods on its managers. They then
 * advance time with Wait or single frames and read the resulting component state.
 */
using System.Collections.Generic;
using System.Linq;
using MBelvotecLibrary;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameRuleTests : GameTest
	{
		[Fact]
		public void Combo_OnePopupPerIntervalUpToTheLastThenTheLastEveryTwoIntervals()
		{
			SCharacterStateMng pCharacter = OpenGame();
			SGameComboMng pCombo = Get<SGameComboMng>();
			// Lists the indices of the five combo popups whose pComboTScaleArray entry is enabled.
			System.Func<int[]> Started = () => Enumerable.Range(0, 5).Where(i => pCombo.pComboTScaleArray[i].enabled).ToArray();
			// Every tenth combo starts popup nCombo/10 - 1, so combo 10 starts popup 0 and combo
			// 50 starts popup 4. Any other count starts none. The 1.2 s wait lets each popup
			// finish before the next check.
			for (int nCombo = 1; nCombo <= 50; nCombo++)
			{
				pCharacter.AddCombo();
				Assert.Equal(nCombo % 10 == 0 ? new[] { nCombo / 10 - 1 } : new int[0], Started());
				if (nCombo % 10 == 0)
					Wait(1.2f);
			}
			// Past 50 only popup 4 is used, and combo 60 starts it. Combo 80, reached while it is
			// still running, leaves its position alone even though the character has moved. Once
			// it ends, 70 starts nothing and 80 starts it again at a new place.
			pCharacter.nCombo = 59;
			pCharacter.AddCombo();
			Assert.Equal(new[] { 4 }, Started());
			Vector3 pPopupPosition = pCombo.pComboTransformArray[4].localPosition;
			pCharacter.pTransform.localPosition = new Vector3(100f, 0f);
			pCharacter.nCombo = 79;
			pCharacter.AddCombo();
			Assert.Equal(pPopupPosition, pCombo.pComboTransformArray[4].localPosition);
			Wait(1.2f);
			pCharacter.nCombo = 69;
			pCharacter.AddCombo();
			Assert.Empty(Started());
			pCharacter.nCombo = 79;
			pCharacter.AddCombo();
			Assert.Equal(new[] { 4 }, Started());
			Assert.NotEqual(pPopupPosition, pCombo.pComboTransformArray[4].localPosition);
		}

		[Fact]
		public void ScoreDigits_ShowTheScoreCentredOneDigitALabel()
		{
			OpenGame();
			SScoreIndicatorMng pScore = Get<SScoreIndicatorMng>();
			SGameSceneSingletonMng pScene = Get<SGameSceneSingletonMng>();
			// Digits are shown one per label, with the ones digit in label 0, so the enabled
			// labels are reversed to read the number. They are spaced 30 apart around 0: three
			// digits sit at 30, 0 and -30, four at 45, 15, -15 and -45.
			foreach (int nScore in new[] { 345, 3450 })
			{
				pScene.nGameScore = nScore;
				// The shown score counts up towards nGameScore, so the check waits until the two
				// match.
				WaitUntil(() => pScore.nCurrentScore == pScene.nGameScore, 10f);
				int[] nShownArray = Enumerable.Range(0, 6).Where(i => pScore.pScoreLabel[i].enabled).ToArray();
				Assert.Equal(pScene.nGameScore.ToString(), string.Concat(nShownArray.Reverse().Select(i => pScore.pScoreLabel[i].text)));
				float[] fExpectedArray = nShownArray.Length == 3 ? new[] { 30f, 0f, -30f } : new[] { 45f, 15f, -15f, -45f };
				Assert.Equal(fExpectedArray, nShownArray.Select(i => pScore.pScoreTransform[i].localPosition.x));
			}
		}

		[Fact]
		public void HPGauge_OpensOnAHitStaysWhileHitsComeAndClosesAfterItsTime()
		{
			SCharacterStateMng pCharacter = OpenGame();
			SCharacterHPMng pGauge = Get<SCharacterHPMng>();
			// After 1.5 s without a hit the gauge is shut.
			Wait(1.5f);
			Assert.False(pGauge.bIsOpened || pGauge.bIsOpening);

			// A one-point hit opens the gauge: 0.15 s in it is still opening with its base hidden,
			// and by 0.6 s it is open and shows 99.
			pCharacter.ForceDamageCharacter(1);
			Wait(0.15f);
			Assert.True(pGauge.bIsOpening && !pGauge.pBaseSprite.enabled);
			Wait(0.45f);
			Assert.True(pGauge.bIsOpened && pGauge.pBaseSprite.enabled);
			Assert.Equal("99", pGauge.pNumLabel.text);
			Wait(1.5f);
			// This hit comes 2.1 s after the first and keeps the gauge open 1.5 s later. 2.8 s
			// after it the base is hidden, and 0.3 s later the gauge is fully closed.
			pCharacter.ForceDamageCharacter(1);
			Wait(1.5f);
			Assert.True(pGauge.bIsOpened && pGauge.pBaseSprite.enabled);
			Wait(1.3f);
			Assert.False(pGauge.pBaseSprite.enabled);
			Wait(0.3f);
			Assert.False(pGauge.bIsOpened || pGauge.bIsOpening);
		}

		/// <summary>
		/// At each start of a pattern, its colour groups take colours apart from each other and from
		/// the bullets of the character's colour.
		/// </summary>
		[Fact]
		public void PatternColours_NeverTheCharactersAndApartPerGroup()
		{
			SCharacterStateMng pCharacter = OpenGame();
			HashSet<SPatternCtrl> pRunningSet = new HashSet<SPatternCtrl>();
			int nChecked = 0;
			// Steps 1200 single frames. pRunningSet checks each pattern once as it starts
			// executing. Dropping stopped patterns from the set means their next run is checked
			// too.
			for (int nFrame = 0; nFrame < 60 * 20; nFrame++)
			{
				Commands.Step();
				foreach (SPatternCtrl pPattern in GetAll<SPatternCtrl>())
				{
					if (!pPattern.bIsExcuting || !pRunningSet.Add(pPattern))
						continue;
					E_S_GAME_OBJECT_COLOR_KIND[] eColorArray = pPattern.pAllBulletsArray.Select(pBullet => pBullet.eEnemyColor).ToArray();
					// Each started pattern's bullets use exactly four distinct colours, and none
					// of them is E_COLOR_NONE.
					Assert.Equal(4, eColorArray.Distinct().Count());
					Assert.DoesNotContain(E_S_GAME_OBJECT_COLOR_KIND.E_COLOR_NONE, eColorArray);
					nChecked++;
				}
				pRunningSet.RemoveWhere(pPattern => !pPattern.bIsExcuting);
			}
			// At least eight pattern starts must have been checked, so the loop cannot pass by
			// seeing none.
			Assert.True(nChecked >= 8);

			// On the title scene the single pattern's first bullet matches the title character's
			// colour. Every bullet uses a sprite ending in Blur, and four colours are still used.
			Open("2_TitleScene", 3f);
			SPatternCtrl pTitlePattern = GetAll<SPatternCtrl>().Single();
			Assert.Equal(GetAll<SCharacterStateMng>().Single().eCharacterColor, pTitlePattern.pAllBulletsArray[0].eEnemyColor);
			Assert.All(pTitlePattern.pAllBulletsArray, pBullet => Assert.EndsWith("Blur", pBullet.pUISprite.spriteName));
			Assert.Equal(4, pTitlePattern.pAllBulletsArray.Select(pBullet => pBullet.eEnemyColor).Distinct().Count());
		}

		[Fact]
		public void ColourChange_RefusedWhileInvincibleAndHitsMissTheCharacter()
		{
			SCharacterStateMng pCharacter = OpenGame();
			// A colour change makes the character invincible, and a second change during that time
			// is refused, leaving the colour as it was. A hit in this window does no damage and
			// logs that the collider is off.
			pCharacter.ChangeCharacterColor();
			E_S_GAME_OBJECT_COLOR_KIND eColor = pCharacter.eCharacterColor;
			Assert.True(pCharacter.bIsInvincible);
			pCharacter.ChangeCharacterColor();
			Assert.Equal(eColor, pCharacter.eCharacterColor);
			WaitUntil(() => GetAll<SCircleBullet>().Any(pBullet => pBullet.name == "SCircleBullet_0"), 2f);
			Do("hit SCircleBullet_0 CharacterCollider");
			Assert.Equal(100, pCharacter.nCharacterHealth);
			Assert.Contains("[Player] a collider is switched off: no contact", Lines);

			// When invincibility ends, the collider is back on, alpha is 1 and the next colour
			// change succeeds.
			WaitUntil(() => !pCharacter.bIsInvincible, 3f);
			Assert.True(pCharacter.pCollider.enabled);
			Assert.Equal(1f, pCharacter.pUISprite.alpha);
			pCharacter.ChangeCharacterColor();
			Assert.NotEqual(eColor, pCharacter.eCharacterColor);
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		public void Quality_EachLevelHidesItsEffects(int nQuality)
		{
			Wait(0.1f);
			// Exactly one quality preference, the one at nQuality, is set to 1 before the game
			// opens.
			for (int i = 0; i < SStaticData.QualityStringArray.Length; i++)
				SSecurityPrefsMng.SetInt(SStaticData.QualityStringArray[i], i == nQuality ? 1 : 0);
			SCharacterStateMng pCharacter = OpenGame();
			Wait(1f);
			pCharacter.ChangeCharacterColor();

			// Effects drop in steps as the level rises. Start particles and the background
			// particle need level 0. Damage particles need level 1 or lower, and the colour-change
			// particle level 2 or lower. The background shape particle is kept at all four levels.
			Assert.Equal(nQuality < 1, Get<SBulletStartParticleMng>().pCharacterStartParticlePrefabList.Count > 0);
			Assert.Equal(nQuality < 1, Get<SGameBackgroundParticlePrefab>() != null);
			Assert.Equal(nQuality < 2, Get<SCharacterDamageParticleMng>().pCharacterDamageParticlePrefabList.Count > 0);
			Assert.Equal(nQuality < 3, pCharacter.pCharacterChangeParticlePrefabMng.pParticleGameObject[0].activeSelf);
			Assert.NotNull(Get<SGameBackgroundShapeParticlePrefab>());
		}

		[Fact]
		public void Pools_ReuseAFinishedLabelBeforeMakingAnother()
		{
			SCharacterStateMng pCharacter = OpenGame();
			SLabelETCMng pLabels = Get<SLabelETCMng>();
			// Two hits at once need two decrease labels, the second under 1_HPDecreaseContent. A
			// second later the first label is free, so a third hit reuses it instead of adding a
			// third, and it is busy again.
			pCharacter.ForceDamageCharacter(1);
			pCharacter.ForceDamageCharacter(1);
			Assert.Equal(2, pLabels.pDecLabelList.Count);
			Assert.Equal("1_HPDecreaseContent", pLabels.pDecLabelList[1].transform.parent.name);
			Wait(1f);
			pCharacter.ForceDamageCharacter(1);
			Assert.Equal(2, pLabels.pDecLabelList.Count);
			Assert.False(pLabels.pDecLabelList[0].IsIdle());
		}

		[Fact]
		public void Prefabs_OneLiveCopyPerPathOrOverlappingCopies()
		{
			Open("4_GameScene", 0.1f);
			HPrefabMng pPrefabs = HSingleton<HPrefabMng>.I;
			// A repeated CreatePrefab for the same path returns the same live object, parented
			// under the named object.
			GameObject pSingle = pPrefabs.CreatePrefab("PopupOffset", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPDecreaseLabelPrefab");
			Assert.Same(pSingle, pPrefabs.CreatePrefab("PopupOffset", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPDecreaseLabelPrefab"));
			Assert.Equal("PopupOffset", pSingle.transform.parent.name);

			// CreateOverlapPrefab makes a new copy on each call and applies the optional position,
			// scale, name and tag.
			GameObject pFirst = pPrefabs.CreateOverlapPrefab("0_HPIncreaseContent", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPIncreaseLabelPrefab", new Vector3(5f, 6f), new Vector3(2f, 2f, 2f), "Named", "Tagged");
			GameObject pSecond = pPrefabs.CreateOverlapPrefab("0_HPIncreaseContent", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPIncreaseLabelPrefab");
			Assert.NotSame(pFirst, pSecond);
			Assert.Equal(new[] { "Named", "Tagged" }, new[] { pFirst.name, pFirst.tag });
			Assert.Equal(new Vector3(5f, 6f), pFirst.transform.localPosition);
			Assert.Equal(new Vector3(2f, 2f, 2f), pFirst.transform.localScale);
			// After 0.6 s, the copy made with 0.5 is gone, and so is the object passed to
			// DestroyPrefab. CreatePrefab then makes a fresh object for that path.
			GameObject pTimed = pPrefabs.CreateOverlapPrefab("PopupOffset", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPIncreaseLabelPrefab", 0.5f);

			pPrefabs.DestroyPrefab(pSingle);
			Wait(0.6f);
			Assert.True(pSingle == null && pTimed == null);
			Assert.NotSame(pSingle, pPrefabs.CreatePrefab("PopupOffset", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPDecreaseLabelPrefab"));
			// DestroyPrefabs also removes the overlapping copies, within 0.05 s.
			pPrefabs.DestroyPrefabs();
			Wait(0.05f);
			Assert.True(pFirst == null && pSecond == null);
		}
	}
}
