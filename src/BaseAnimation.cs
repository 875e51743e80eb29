/*
 * Times an animation in a coroutine and leaves the visible change to subclasses through
 * UpdateValues. StartAnimation stores the length and the wait between steps, then Animate raises
 * OnStarted, recomputes Progress on each step and raises OnCompleted once the elapsed time reaches
 * the length. With looping on, completion calls RestartAnimation, which reuses the stored times.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class BaseAnimation : MonoBehaviour 
{
	[SerializeField]
	[Header("Is this animation looping")]
	protected bool _loop;

	private bool _isAnimating;
	private float _animatationTime;
	private float _animateUpdateTime;
	private float _progress;
	private Coroutine _animationRoutine;
    
    public UnityEvent OnStarted;
	public UnityEvent OnCompleted;
	public UnityEvent OnRestart;

	
    //getters/setters
	public bool IsAnimating
	{
		get{ return _isAnimating;}
	}
	
	public bool Loop
	{
		get{ return _loop;}
	}
	public float AnimationTime
	{
		get{ return _animatationTime;}
	}
	
	public float Progress
	{
		get{ return _progress;}
	}
	public GameObject ThisGameObject
	{
		get{ return gameObject;}	
	}
	
	private IEnumerator Animate()
	{
		// Measured from the frame before the start, so a custom update time counts as the time waited.
		float startTime = Time.time - Time.deltaTime;
		
		_isAnimating = true;
		
		onStarted();
		
        // 默认设置_isAnimating为ture
		while(_isAnimating)
		{
			// The counter runs from the frame before the start, so Progress can pass 1 on the last
			// step: a length of 2 and a counter of 2.1 give 1.05, and that step ends the loop.
			float counter = Time.time - startTime;
			
			_progress = counter/_animatationTime;
			
			if(counter >= _animatationTime)
			{
				_isAnimating = false;
			}
			// With the default update time of 0, the loop resumes on a later frame, so it steps
			// about once per frame.
			yield return new WaitForSeconds(_animateUpdateTime);
			
			// UpdateValues runs after the wait, so it runs once more after _isAnimating turns
			// false and sees the final Progress.
			UpdateValues();
		}
		
		onCompleted();
	}

	public virtual void ResetAnimation()
	{
		_progress = 0;
		_isAnimating = false;
	}
	
	//Virtual
	protected virtual void UpdateValues()
	{
	}
	
	//Virtual
    protected virtual void onCompleted()
    {
        OnCompleted.Invoke();
		
		if(_loop)
		{
			RestartAnimation();
		}
	}
	
	//Virtual MultipleTimes
	protected virtual void onStarted()
	{
        OnStarted.Invoke();
	}

	//Virtual MultipleTimes
	protected virtual void onRestart()
	{
        OnRestart.Invoke();
	}

	//Virtual 核心方法
	public virtual void StartAnimation(float animationTime, float customUpdateTime = 0.0f)
	{
		_animatationTime = animationTime;
		_animateUpdateTime = customUpdateTime;
		
		// Animate runs at once up to its first yield, so OnStarted is raised before StartAnimation
		// returns.
		_animationRoutine = StartCoroutine(Animate());
	}
	public virtual void StopAnimation()
	{
		if (_animationRoutine != null)
		{
			StopCoroutine(_animationRoutine);
		}
	}
	public virtual void RestartAnimation()
	{
		onRestart();
		ResetAnimation();
		StartAnimation(_animatationTime, _animateUpdateTime);
	}
}
