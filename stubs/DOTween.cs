// Stand-in for the DOTween asset-store library (DG.Tweening): AudioSource.DOFade, done by a small component on the source's object.
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		// Moves the source's volume to endValue in a straight line over duration seconds.
		public static void DOFade(this AudioSource source, float endValue, float duration)
		{
			Fade fade = source.gameObject.AddComponent<Fade>();
			fade.source = source;
			fade.start = source.volume;
			fade.end = endValue;
			fade.duration = duration;
		}

		class Fade : MonoBehaviour
		{
			public AudioSource source;
			public float start;
			public float end;
			public float duration;
			float elapsed;

			void Update()
			{
				elapsed += Time.deltaTime;
				source.volume = Mathf.Lerp(start, end, duration > 0 ? elapsed / duration : 1f);
				if (elapsed >= duration)
					Destroy(this);
			}
		}
	}
}
