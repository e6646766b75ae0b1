/*
 * Turns pointer click, down and up into events, each with its own settings. When an interactable
 * button is hit, the immediate (_zero) events fire at once, the Animator plays the pulse state at
 * a set speed, and the delayed events fire through a realtime coroutine once the scaled clip time
 * plus an extra wait has passed. A per-type launched flag, set before the wait and cleared after
 * it, blocks repeat presses unless double click is allowed for that type. When the button is not
 * interactable, a shake state plays instead, and the Interactable setter swaps the Image sprite
 * and colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Receives the three pointer callbacks from the Event System, so it only fires on objects that a
/// raycaster can hit.
/// </summary>
[AddComponentMenu("UI/TButton",0)]
public class TButton : UIBehaviour,IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
	#region Variables
	#region Old variables
	/// <summary>
	/// The delay multiplies the scaled clip length by this value: 1 waits for the whole animation,
	/// 0.5 for half of it.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private float waitTime_anim_click=1f;
	[HideInInspector]
	[SerializeField]
	private float waitTime_anim_down = 1f;
	[HideInInspector]
	[SerializeField]
	private float waitTime_anim_up = 1f;
	/// <summary>
	/// Extra seconds added after the animation share before the delayed Click events fire.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private float waitTime_click=0f;
	/// <summary>
	/// When false, a new click is ignored while launched_Click is still set by an earlier click.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private bool allow_dobleClick_click=false;
	[HideInInspector]
	[SerializeField]
	private float waitTime_down=0f;
	[HideInInspector]
	[SerializeField]
	private bool allow_dobleClick_down=false;
	[HideInInspector]
	[SerializeField]
	private float waitTime_up=0f;
	[HideInInspector]
	[SerializeField]
	private bool allow_dobleClick_up=false;
	[HideInInspector]
	[SerializeField]
	public Animator myAnimator;
	[HideInInspector]
	[SerializeField]
	private string animation_state_name="pulse";
	[HideInInspector]
	[SerializeField]
	private bool Animate_OnClick=false;
	[HideInInspector]
	[SerializeField]
	private bool Animate_OnDown=true;
	[HideInInspector]
	[SerializeField]
	private bool Animate_OnUp=false;
	/// <summary>
	/// Playback speed during the pulse, and also the divisor that turns clip length into real
	/// seconds, so a 1 s clip at speed 4 waits 0.25 s.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private float animator_speed = 4f;
	/// <summary>
	/// Master switch for the shake, which also needs the matching Animate_On* flag for its pointer
	/// type.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private bool Animate_Disabled=false;
	[HideInInspector]
	[SerializeField]
	private string animation_state_name_disabled="shake";
	[HideInInspector]
	[SerializeField]
	private float animator_speed_disabled = 2f;
	[HideInInspector]
	[SerializeField]	
	private bool use_click=false;
	[HideInInspector]
	[SerializeField]
	private bool use_down=false;
	[HideInInspector]
	[SerializeField]
	private bool use_up=false;
	[HideInInspector]
	[SerializeField]
	private Image myImage;

	/// <summary>
	/// Sprite and colour are only swapped when this is true and myImage is set.
	/// </summary>
	[HideInInspector]
	[SerializeField]	
	private bool use_Advanced=false;
	[HideInInspector]
	[SerializeField]
	private Sprite Sprite_enabled;

	[HideInInspector]
	[SerializeField]
	private bool _Interactable = true;
	[HideInInspector]
	[SerializeField]
	private Color color_Enabled = Color.white;

	[HideInInspector]
	[SerializeField]
	private Sprite Sprite_disabled;
	[HideInInspector]
	[SerializeField]
	private Color color_disabled = Color.white;

	/// <summary>
	/// this is for ensure the events won't be invoked many times if there is a slot of time with Animator and there is a lot of animations that uses the time waiting
	/// </summary>
	private bool launched_Click=false;
	/// <summary>
	/// Each flag is true from the moment its type's wait starts until the wait's callback clears
	/// it, or until the component is disabled.
	/// </summary>
	private bool launched_Down=false;
	private bool launched_Up=false;
	/// <summary>
	/// Set while the component is disabled, so that a wait that still finishes does not run its
	/// action.
	/// </summary>
	private bool destroying=false;
	/// <summary>
	/// Animator speed before the first pulse or shake since the component was enabled, put back
	/// on disable, since the waits that restore it are cancelled there; below zero when none.
	/// </summary>
	private float speedToRestore=-1f;


	#endregion

	#region New variables

	/// <summary>
	/// The _zero events fire at once on the pointer callback, and the matching events without _zero
	/// wait for the animation and delay.
	/// </summary>
	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent OnClick_UnityEvent_zero;
	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent<PointerEventData> OnClick_UnityEvent_zero_data;

	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent OnClick_UnityEvent;
	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent<PointerEventData> OnClick_UnityEvent_data;

	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent OnPointerDown_UnityEvent_zero;
	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent<PointerEventData> OnPointerDown_UnityEvent_zero_data;

	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent OnPointerDown_UnityEvent;
	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent<PointerEventData> OnPointerDown_UnityEvent_data;

	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent OnPointerUp_UnityEvent_zero;
	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent<PointerEventData> OnPointerUp_UnityEvent_zero_data;

	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent OnPointerUp_UnityEvent;
	[UnityEngine.HideInInspector]
	[SerializeField]
	private UnityEngine.Events.UnityEvent<PointerEventData> OnPointerUp_UnityEvent_data;
	#endregion
	#endregion

	#region Properties
	public bool Interactable
	{
		// The setter refreshes the Image right away, so turning the button off shows the disabled
		// sprite and colour at once.
		get{ return _Interactable;}
		set{_Interactable = value;ChangeImageProperties();}
	}

	/// <summary>
	/// Another name for Interactable, with the same side effect on the image.
	/// </summary>
	public bool Active
	{
		get{ return Interactable;}
		set{Interactable=value;}
	}
	#endregion

	#region Events
	public event UnityEngine.Events.UnityAction OnClick_zero{
		// If the backing UnityEvent is null, the listener is dropped without any error, and the
		// same holds for every accessor below.
		add{ if(OnClick_UnityEvent_zero!=null)OnClick_UnityEvent_zero.AddListener (value); }
		remove{ if(OnClick_UnityEvent_zero!=null)OnClick_UnityEvent_zero.RemoveListener (value); }
	}
	public event UnityEngine.Events.UnityAction<PointerEventData> OnClick_zero_data{
		add{ if(OnClick_UnityEvent_zero_data!=null)OnClick_UnityEvent_zero_data.AddListener (value); }
		remove{ if(OnClick_UnityEvent_zero_data!=null)OnClick_UnityEvent_zero_data.RemoveListener (value); }
	}
	public event UnityEngine.Events.UnityAction OnClick{
		add{ if(OnClick_UnityEvent!=null)OnClick_UnityEvent.AddListener (value); }
		remove{ if(OnClick_UnityEvent!=null)OnClick_UnityEvent.RemoveListener (value); }
	}
	public event UnityEngine.Events.UnityAction<PointerEventData> OnClick_data{
		add{ if(OnClick_UnityEvent_data!=null)OnClick_UnityEvent_data.AddListener (value); }
		remove{ if(OnClick_UnityEvent_data!=null)OnClick_UnityEvent_data.RemoveListener (value); }
	}
	/// <summary>
	/// using interface IPointerDownHandler
	/// </summary>
	public event UnityEngine.Events.UnityAction OnClickDown_zero{
		add{ if(OnPointerDown_UnityEvent_zero!=null)OnPointerDown_UnityEvent_zero.AddListener (value); }
		remove{ if(OnPointerDown_UnityEvent_zero!=null)OnPointerDown_UnityEvent_zero.RemoveListener (value); }
	}
	public event UnityEngine.Events.UnityAction<PointerEventData> OnPointerDown_zero_data{
		add{ if(OnPointerDown_UnityEvent_zero_data!=null)OnPointerDown_UnityEvent_zero_data.AddListener (value); }
		remove{ if(OnPointerDown_UnityEvent_zero_data!=null)OnPointerDown_UnityEvent_zero_data.RemoveListener (value); }
	}
	/// <summary>
	/// using interface IPointerDownHandler
	/// </summary>
	public event UnityEngine.Events.UnityAction OnClickDown{
		add{ if(OnPointerDown_UnityEvent!=null)OnPointerDown_UnityEvent.AddListener (value); }
		remove{ if(OnPointerDown_UnityEvent!=null)OnPointerDown_UnityEvent.RemoveListener (value); }
	}

	public event UnityEngine.Events.UnityAction<PointerEventData> OnPointerDown_data{
		add{ if(OnPointerDown_UnityEvent_data!=null)OnPointerDown_UnityEvent_data.AddListener (value); }
		remove{ if(OnPointerDown_UnityEvent_data!=null)OnPointerDown_UnityEvent_data.RemoveListener (value); }
	}
	/// <summary>
	/// using interface IPointerUpHandler
	/// </summary>
	public event UnityEngine.Events.UnityAction OnClickUp_zero{
		add{ if(OnPointerUp_UnityEvent_zero!=null)OnPointerUp_UnityEvent_zero.AddListener (value); }
		remove{ if(OnPointerUp_UnityEvent_zero!=null)OnPointerUp_UnityEvent_zero.RemoveListener (value); }
	}
	public event UnityEngine.Events.UnityAction<PointerEventData> OnClickUp_zero_data{
		add{ if(OnPointerUp_UnityEvent_zero_data!=null)OnPointerUp_UnityEvent_zero_data.AddListener (value); }
		remove{ if(OnPointerUp_UnityEvent_zero_data!=null)OnPointerUp_UnityEvent_zero_data.RemoveListener (value); }
	}
	/// <summary>
	/// using interface IPointerUpHandler
	/// </summary>
	public event UnityEngine.Events.UnityAction OnClickUp{
		add{ if(OnPointerUp_UnityEvent!=null)OnPointerUp_UnityEvent.AddListener (value); }
		remove{ if(OnPointerUp_UnityEvent!=null)OnPointerUp_UnityEvent.RemoveListener (value); }
	}
	public event UnityEngine.Events.UnityAction<PointerEventData> OnClickUp_data{
		add{ if(OnPointerUp_UnityEvent_data!=null)OnPointerUp_UnityEvent_data.AddListener (value); }
		remove{ if(OnPointerUp_UnityEvent_data!=null)OnPointerUp_UnityEvent_data.RemoveListener (value); }
	}
	#endregion

	/// <summary>
	/// refacts the old variables if it's necessary
	/// </summary>
	void RefractOld()
	{
	}
	#region Native methods
	public void OnPointerClick(PointerEventData eventData)
	{
		clickType target =clickType.Click;
		// A non-interactable button fires no events and only tries the disabled sound and shake.
		if(Interactable)
		{
			// This reads as "allowed or not yet launched", so with double click off a second click
			// during the wait is ignored entirely, animation included.
			if(allow_dobleClick_click==true || (allow_dobleClick_click==false && GetLaunched(clickType.Click)==false))
			{
				if( OnClick_UnityEvent_zero!=null)OnClick_UnityEvent_zero.Invoke();if( OnClick_UnityEvent_zero_data!=null)OnClick_UnityEvent_zero_data.Invoke(eventData);
				// The last argument tells LaunchAnimator whether any delayed listeners exist,
				// which decides what the launched flag guards.
				LaunchAnimator(target,eventData,OnClick_UnityEvent==null && OnClick_UnityEvent_data==null);
				LaunchSound (target);
			}
		}else
		{
			LaunchSound_disabled(target);
			LaunchAnimator_disabled(target);
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		clickType target =clickType.Down;
		if(Interactable)
		{
			if(allow_dobleClick_down==true || (allow_dobleClick_down==false && GetLaunched(clickType.Down)==false))
			{
				if( OnPointerDown_UnityEvent_zero!=null)OnPointerDown_UnityEvent_zero.Invoke();if( OnPointerDown_UnityEvent_zero_data!=null)OnPointerDown_UnityEvent_zero_data.Invoke(eventData);
				LaunchAnimator(target,eventData,OnPointerDown_UnityEvent==null && OnPointerDown_UnityEvent_data==null);
				LaunchSound (target);
			}
		}else
		{
			LaunchSound_disabled(target);
			LaunchAnimator_disabled(target);
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		clickType target =clickType.Up;
		if(Interactable)
		{
			if(allow_dobleClick_up==true || (allow_dobleClick_up==false && GetLaunched(clickType.Up)==false))
			{
				if( OnPointerUp_UnityEvent_zero!=null)OnPointerUp_UnityEvent_zero.Invoke();if( OnPointerUp_UnityEvent_zero_data!=null)OnPointerUp_UnityEvent_zero_data.Invoke(eventData);
				LaunchAnimator(target,eventData,OnPointerUp_UnityEvent==null && OnPointerUp_UnityEvent_data==null);
				LaunchSound (target);
			}
		}else
		{
			LaunchSound_disabled(target);
			LaunchAnimator_disabled(target);
		}
	}

	/// <summary>
	/// check if the is allowed by the specified type
	/// </summary>
	/// <returns><c>true</c>, if allowed double click was gotten, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	bool GetAllowedDoubleClick(clickType type){
		// Maps a type to its double-click flag; a type not listed gives false.
		switch(type)
		{
		case clickType.Click: return allow_dobleClick_click;
		case clickType.Down: return allow_dobleClick_down;
		case clickType.Up: return allow_dobleClick_up;
		}
		return false;
	}

	/// <summary>
	/// Launchs the sound.
	/// </summary>
	/// <param name="from">name of method that calls</param>
	void LaunchSound(clickType from)
	{

	}
	/// <summary>
	/// Launchs the sound when it's disabled
	/// </summary>
	/// <param name="from">name of method that calls</param>
	void LaunchSound_disabled(clickType from)
	{
	}

	/// <summary>
	/// modifies the value of launched of the type specified
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="value">If set to <c>true</c> value.</param>
	void modifyLaunched(clickType type,bool value)
	{
		// A type outside the three cases leaves all flags untouched.
		switch (type) {
		case clickType.Click: launched_Click=value;break;
		case clickType.Down: launched_Down=value;break;
		case clickType.Up: launched_Up=value;break;
		}
	}
	bool GetLaunched(clickType type)
	{
		// Unknown types read as not launched, so they are never blocked.
		switch (type) {
		case clickType.Click: return launched_Click;
		case clickType.Down: return launched_Down;
		case clickType.Up: return launched_Up;
		}
		return false;
	}

	/// <summary>
	/// launchs the animation and other 
	/// </summary>
	/// <param name="from">From.</param>
	void LaunchAnimator(clickType from,PointerEventData eventData,bool waitEventsAreNull=false)
	{
		// These defaults hold only if the type matches no case below.
		float TimeLaunchAnimator = 1f;
		float Timetogo = 0f;
		bool hasAnimator = true;
		//Get the parameters
		switch (from) {
		case clickType.Click: TimeLaunchAnimator=waitTime_anim_click;Timetogo=waitTime_click;if(!Animate_OnClick)hasAnimator=false;break;
		case clickType.Down: TimeLaunchAnimator=waitTime_anim_down;Timetogo=waitTime_down;if(!Animate_OnDown)hasAnimator=false;break;
		case clickType.Up: TimeLaunchAnimator=waitTime_anim_up;Timetogo=waitTime_up;if(!Animate_OnUp)hasAnimator=false;break;
		}// End get paraneters
		// Coroutines can't be started on an inactive object, so on an inactive button nothing
		// plays and no delayed event fires.
		if(this.gameObject.activeSelf && this.gameObject.activeInHierarchy)
		{
			float oldSpeed=1f; 
			if(myAnimator!=null && hasAnimator)
			{
				// The speed is saved so the wait callback can put it back once the pulse is over.
				oldSpeed = myAnimator.speed;
				if(speedToRestore<0f)speedToRestore=oldSpeed;
				myAnimator.speed = animator_speed;
				myAnimator.Play (animation_state_name);
				// Play takes effect on the Animator's next update, so the clip read below would
				// still be the previous one without this.
				myAnimator.Update(0f);
			}
			// The clip length is in seconds at speed 1, so dividing it by the speed gives real
			// time: a 2 s clip at speed 4 becomes 0.5 s.
			float timeto = GetAnimatorNextClipTime();
			timeto /= animator_speed;
			if(!hasAnimator)
			{
				// With the animation off for this type, only the fixed wait is left, so numWaits
				// equals Timetogo.
				timeto=0f;
			}
			//value of time when the wait will finish
			float numWaits = (timeto * TimeLaunchAnimator) + Timetogo;
			if(myAnimator!=null && hasAnimator )
			{
				// With no delayed listeners, the flag blocks repeats only while the pulse is
				// playing, measured by timeto.
				if(waitEventsAreNull)modifyLaunched(from,true);
				//aqui es dond recupero la animacion
				StartCoroutine(_waitfor(timeto,()=>{
					
				if(waitEventsAreNull)modifyLaunched(from,false);
					// Speed is restored only if it really changed, so an Animator that already ran
					// at animator_speed is left alone.
					if(!Mathf.Approximately(oldSpeed,animator_speed)) myAnimator.speed = oldSpeed;
				}));
			}
			if(!waitEventsAreNull)
			{
				// With delayed listeners, the flag covers the whole numWaits span and is cleared
				// only after those listeners have run.
				modifyLaunched(from,true);
				StartCoroutine(_waitfor(numWaits,()=>{
					LaunchWaited_Events(from,eventData);
					modifyLaunched(from,false);
				}));
			}
		}
	}
	float GetAnimatorNextClipTime()
	{
		// If no layer has a current or next clip, one second is assumed.
		float timeto=1f;
		if(myAnimator==null)
		{
			return 0f;
		}
		bool found=false;

		// Layer 0 is checked first, using the current clip or else the clip being transitioned
		// into, and the other layers are only searched if it has neither.
		if(myAnimator.GetCurrentAnimatorClipInfoCount(0)>0)
		{
			timeto = myAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
			found=true;
		}else if(myAnimator.GetNextAnimatorClipInfoCount(0)>0)
		{
			timeto = myAnimator.GetNextAnimatorClipInfo(0)[0].clip.length;
			found=true;
		}
		if(!found && myAnimator.layerCount>1)
		{
			// Stops at the first layer with a clip, so later layers never override an earlier one.
			for(int i=1;i<myAnimator.layerCount;i++)
			{
				if(found)
				{
					break;
				}
				if(myAnimator.GetCurrentAnimatorClipInfoCount(i)>0)
				{
					timeto = myAnimator.GetCurrentAnimatorClipInfo(i)[0].clip.length;
					found=true;
				}else if(myAnimator.GetNextAnimatorClipInfoCount(i)>0)
				{
					timeto = myAnimator.GetNextAnimatorClipInfo(i)[0].clip.length;
					found=true;
				}

			}

		}
		return timeto;
	}
	/// <summary>
	/// and if it's any Event or Action with waits it play them here
	/// </summary>
	/// <param name="type">Type.</param>
	void LaunchWaited_Events(clickType type,PointerEventData eventData)
	{
		// The parameterless event fires before the PointerEventData one, the same order as the
		// immediate events.
		switch (type) {
		case clickType.Click:
			if(OnClick_UnityEvent!=null)OnClick_UnityEvent.Invoke();if(OnClick_UnityEvent_data!=null)OnClick_UnityEvent_data.Invoke(eventData);
			break;
		case clickType.Down:
			if(OnPointerDown_UnityEvent!=null)OnPointerDown_UnityEvent.Invoke();if(OnPointerDown_UnityEvent_data!=null)OnPointerDown_UnityEvent_data.Invoke(eventData);
			break;
		case clickType.Up:
			if(OnPointerUp_UnityEvent!=null)OnPointerUp_UnityEvent.Invoke();if(OnPointerUp_UnityEvent_data!=null)OnPointerUp_UnityEvent_data.Invoke(eventData);
			break;
		}
	}
	/// <summary>
	/// Launchs the animator when the button is not available to invoke events, it's a shake animation
	/// </summary>
	/// <param name="from">typeof pointer click</param>
	void LaunchAnimator_disabled(clickType from)
	{
		//if the animator is configured to not use shake when disabled the button, then stop this
		if(Animate_Disabled==false)
		{
			return;
		}
		//if it's not allowed to the launching animator when this element has been clicked in some way, stop it
		switch (from) {
		// The shake also depends on the per-type animate flag, so a disabled Down press only
		// shakes if Animate_OnDown is set.
		case clickType.Click:if(!Animate_OnClick)return;break;
		case clickType.Down: if(!Animate_OnDown)return;break;
		case clickType.Up:if(!Animate_OnUp)return;break;
		}
		//play the animation if it's permitted, if not nothing will be launched
		if(this.gameObject.activeSelf && this.gameObject.activeInHierarchy)
		{
			float oldSpeed=1f; 
			// Unlike the enabled path, this sets no launched flag, so each disabled press plays
			// the shake again from the start.
			if(myAnimator!=null)
			{
				oldSpeed = myAnimator.speed;
				if(speedToRestore<0f)speedToRestore=oldSpeed;
				myAnimator.speed = animator_speed_disabled;
				myAnimator.Play (animation_state_name_disabled);
				myAnimator.Update(0f);
			}
			float timeto = GetAnimatorNextClipTime();
			// The wait uses the disabled speed, so a 1 s shake at speed 2 restores the old speed
			// after 0.5 s.
			timeto /= animator_speed_disabled;
			if(myAnimator!=null)
			{
				//wait for the end of the animation then set the old speed if it's not the same
				StartCoroutine(_waitfor(timeto,()=>{
					if(!Mathf.Approximately(oldSpeed,animator_speed_disabled)) myAnimator.speed = oldSpeed;
				}));
			}
		}
	}

	/// <summary>
	/// Used to change the images(if it's configured like this) when button changes of state (Interactable or not)
	/// </summary>
	void ChangeImageProperties()
	{
		//check if it's necessary to change the image in this way we don't need to care about a sprite that has the same data but changes the name
		if(myImage!=null && use_Advanced)
		{
			if(Interactable)
			{
				 // A missing sprite keeps the current one, but the colour is always applied.
				 if(Sprite_enabled!=null)myImage.sprite = Sprite_enabled;
				myImage.color=color_Enabled;
			}else
			{
				if(Sprite_disabled!=null)myImage.sprite = Sprite_disabled;
				myImage.color=color_disabled;
			}
		}
	}
	#endregion

	#region OverridingMethods
	protected override void OnDisable ()
	{
		// StopAllCoroutines cancels every pending wait on this component, so delayed events and
		// speed restores queued before the disable never run; their launched flags and the speed
		// are put back here, since those waits will never do it.
		destroying=true;
		StopAllCoroutines();
		launched_Click=launched_Down=launched_Up=false;
		if(myAnimator!=null && speedToRestore>=0f)myAnimator.speed=speedToRestore;
		speedToRestore=-1f;
	}

	protected override void OnEnable ()
	{
		//check if the image is correct and if it's not the first time it start after being created, put the sprite to the beginning
		if(myImage==null)myImage=GetComponent<Image>();
		ChangeImageProperties();
		if(myImage!=null)
		{
			RefractOld();
		}
		// Cleared last, so waits started after re-enabling can run their actions again.
		destroying=false;
	}
	#endregion
	#region Wait Methods
	IEnumerator _waitForNextFrame(System.Action act)
	{
		// Waits one frame, and the action is still skipped if the component was disabled
		// meanwhile.
		yield return null;
		if(act!=null && !destroying)
		{
			act.Invoke();
		}
	}
	IEnumerator _waitfor(float time,System.Action act)
	{
		// WaitForSecondsRealtime ignores Time.timeScale, so delays still finish while the game is
		// paused at timeScale 0.
		yield return new WaitForSecondsRealtime(time);
		if(act!=null && !destroying)
		{
			act.Invoke();
		}
	}
	#endregion
}

/// <summary>
/// Fixed direction vectors; the diagonals have both components at magnitude 1, so their length is
/// about 1.414, not 1.
/// </summary>
internal class CardinalDirection
{
	public static readonly Vector2 Up = new Vector2(0.0f, 1.0f);
	public static readonly Vector2 Down = new Vector2(0.0f, -1.0f);
	public static readonly Vector2 Right = new Vector2(1.0f, 0.0f);
	public static readonly Vector2 Left = new Vector2(-1.0f, 0.0f);
	public static readonly Vector2 UpRight = new Vector2(1.0f, 1.0f);
	public static readonly Vector2 UpLeft = new Vector2(-1.0f, 1.0f);
	public static readonly Vector2 DownRight = new Vector2(1.0f, -1.0f);
	public static readonly Vector2 DownLeft = new Vector2(-1.0f, -1.0f);
}
