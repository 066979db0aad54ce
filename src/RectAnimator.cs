/*
 * Runs a short pulse that widens a GUI rect by one pixel per side each frame for the first half of
 * 0.3 seconds and narrows it for the second half; Update must be called every frame to advance it.
 */
using UnityEngine;

public static class RectAnimator {
	
	private static Rect growShrinkRect;
	public static bool growShrinkRun;
	private static float growShrinkTime = -1;
	private static float growShrinkLength = 0.3f;
	
	private static Rect growRect;
	public static bool growRun;
	private static float growTime = -1;
	private static float growLength = 0.3f;
	
	private static Rect shrinkRect;
	public static bool shrinkRun;
	private static float shrinkTime = -1;
	private static float shrinkLength = 0.3f;
	
	public static void Update () {
		growShrinkAnim();
	}

	/// <summary>
	/// Adds the current pulse offset to rect. Calling it while no pulse runs starts a new one, so
	/// calling it each frame repeats the pulse.
	/// </summary>
	public static Rect GetGrowShrinkRect (Rect rect) {
		if (growShrinkRun != true)
			StartGrowShrinkAnim ();
		return new Rect (rect.x + growShrinkRect.x, rect.y + growShrinkRect.y, rect.width + growShrinkRect.width, rect.height + growShrinkRect.height);
	}
	
	public static void StartGrowShrinkAnim () {
		growShrinkRun = true;
		growShrinkTime = 0;
		growShrinkRect = new Rect(0, 0, 0, 0);
	}
	
	private static void StopGrowShrinkAnim () {
		growShrinkRun = false;
		growShrinkTime = 0;
		growShrinkRect = new Rect(0, 0, 0, 0);
	}
	
	private static void growShrinkAnim () {
		if(growShrinkRun == true) {
			// Steps are per frame, not scaled by time: at 60 frames a second about nine frames
			// grow and nine shrink, and StopGrowShrinkAnim zeroes any leftover offset.
			if(growShrinkTime < growShrinkLength) {
				growShrinkTime += Time.deltaTime;
				if (growShrinkTime < growShrinkLength / 2)
					growShrinkRect = IncreaseRect (growShrinkRect);
				else
					growShrinkRect = DecreaseRect (growShrinkRect);
			}
			else
				StopGrowShrinkAnim();
		}
	}
	
	private static Rect IncreaseRect (Rect currentRect) {
		currentRect.x -= 1;
		currentRect.y -= 1;
		currentRect.width += 2;
		currentRect.height += 2;
		return currentRect;
	}
	
	private static Rect DecreaseRect (Rect currentRect) {
		currentRect.x += 1;
		currentRect.y += 1;
		currentRect.width -= 2;
		currentRect.height -= 2;
		return currentRect;
	}
}
