using System;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// What a scene file holds, made by hand: objects in a hierarchy, widgets, tweens, animations and
	/// colliders, and the plain references a script keeps to its own object.
	/// </summary>
	public static class Kit
	{
		public static GameObject Make(string sName, GameObject pParent = null, string sTag = null)
		{
			GameObject pObject = new GameObject(sName);
			if (pParent != null)
			{
				pObject.transform.parent = pParent.transform;
				pObject.transform.localPosition = Vector3.zero;
				pObject.layer = pParent.layer;
			}
			if (sTag != null)
				pObject.tag = sTag;
			return pObject;
		}

		/// <summary>
		/// A new object named after the script, or sName, holding it.
		/// </summary>
		public static T Add<T>(GameObject pParent, string sName = null) where T : Component
		{
			return Own(Make(sName ?? typeof(T).Name, pParent).AddComponent<T>());
		}

		/// <summary>
		/// The script on this very object.
		/// </summary>
		public static T On<T>(GameObject pObject) where T : Component
		{
			return Own(pObject.AddComponent<T>());
		}

		/// <summary>
		/// Points the script's pGameObject and pTransform fields, when it has them, at its own object.
		/// </summary>
		public static T Own<T>(T pComponent) where T : Component
		{
			Set(pComponent, "pGameObject", pComponent.gameObject);
			Set(pComponent, "pTransform", pComponent.transform);
			return pComponent;
		}

		/// <summary>
		/// Sets the script's public field of that name, when it has one that is still empty.
		/// </summary>
		public static void Set(Component pComponent, string sField, object pValue)
		{
			System.Reflection.FieldInfo pField = pComponent.GetType().GetField(sField);
			if (pField != null && pField.FieldType.IsInstanceOfType(pValue) && pField.GetValue(pComponent) == null)
				pField.SetValue(pComponent, pValue);
		}

		public static GameObject At(GameObject pObject, float fX, float fY)
		{
			pObject.transform.localPosition = new Vector3(fX, fY, 0f);
			return pObject;
		}

		public static UISprite Sprite(GameObject pParent, string sName, string sSpriteName = "", float fAlpha = 1f)
		{
			UISprite pSprite = Make(sName, pParent).AddComponent<UISprite>();
			pSprite.spriteName = sSpriteName;
			pSprite.alpha = fAlpha;
			return pSprite;
		}

		public static UILabel Label(GameObject pParent, string sName, string sText = "")
		{
			UILabel pLabel = Make(sName, pParent).AddComponent<UILabel>();
			pLabel.text = sText;
			return pLabel;
		}

		public static TweenAlpha Alpha(Component pOn, float fFrom, float fTo, float fDuration)
		{
			TweenAlpha pTween = pOn.gameObject.AddComponent<TweenAlpha>();
			pTween.from = fFrom;
			pTween.to = fTo;
			pTween.duration = fDuration;
			return pTween;
		}

		public static TweenScale Scale(Component pOn, Vector3 pFrom, Vector3 pTo, float fDuration)
		{
			TweenScale pTween = pOn.gameObject.AddComponent<TweenScale>();
			pTween.from = pFrom;
			pTween.to = pTo;
			pTween.duration = fDuration;
			return pTween;
		}

		public static TweenPosition Position(Component pOn, Vector3 pFrom, Vector3 pTo, float fDuration)
		{
			TweenPosition pTween = pOn.gameObject.AddComponent<TweenPosition>();
			pTween.from = pFrom;
			pTween.to = pTo;
			pTween.duration = fDuration;
			return pTween;
		}

		/// <summary>
		/// An animation holding clips of one length, playing nothing until asked.
		/// </summary>
		public static Animation Anim(GameObject pOn, float fLength, params string[] sClipArray)
		{
			Animation pAnimation = pOn.AddComponent<Animation>();
			pAnimation.playAutomatically = false;
			foreach (string sClip in sClipArray)
				pAnimation.AddClip(new AnimationClip { length = fLength }, sClip);
			return pAnimation;
		}

		public static BoxCollider Box(GameObject pOn, bool bEnabled = true)
		{
			BoxCollider pCollider = pOn.AddComponent<BoxCollider>();
			pCollider.enabled = bEnabled;
			return pCollider;
		}

		public static Renderer Renderer(GameObject pOn, int nSortingOrder = 0)
		{
			Renderer pRenderer = pOn.AddComponent<Renderer>();
			pRenderer.sortingOrder = nSortingOrder;
			return pRenderer;
		}

		public static T[] Many<T>(int nCount, Func<int, T> pMake)
		{
			T[] pArray = new T[nCount];
			for (int i = 0; i < nCount; i++)
				pArray[i] = pMake(i);
			return pArray;
		}

		public static Vector3 V(float fX, float fY, float fZ = 0f)
		{
			return new Vector3(fX, fY, fZ);
		}
	}
}
