//Assembly-CSharp.dll!Joystick

using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Virtual joystick: touch events record the pointer position, and each frame moves the knob and
/// the direction flags.
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler, IEventSystemHandler, IInitializePotentialDragHandler, IEndDragHandler, IPointerClickHandler
{
	private void Awake()
	{
		// The radius is in 960-wide reference units. Each flag transform needs at least two
		// children, read as 1 and 2.
		this.radius = 70f;
		this.leftFlag1 = this.leftFlag.GetChild(0).gameObject;
		this.leftFlag2 = this.leftFlag.GetChild(1).gameObject;
		this.rightFlag1 = this.rightFlag.GetChild(0).gameObject;
		this.rightFlag2 = this.rightFlag.GetChild(1).gameObject;
	}

	private void Start()
	{
		this.ChangeAlpha(1f);
	}

	// Update is called once per frame
	private void Update()
	{
		this.JoystickController();
	}

	/// <summary>
	/// Scales both axes of the screen position by 960 / Screen.width, then measures the offset from
	/// the joystickRect anchor. Inside the radius the knob follows the finger; outside, it is
	/// clamped to the edge of the circle. For example, at width 1920, a touch at (400, 300) becomes
	/// (200, 150); with the anchor at (100, 100), the distance is about 111.8, so the knob sits
	/// near (62.6, 31.3).
	/// </summary>
	public void JoystickController()
	{
		if (this.isClick)
		{
			float num = Vector2.Distance(new Vector2(this.clickPosition.x, this.clickPosition.y) / (float)Screen.width * 960f, this.joystickRect.anchoredPosition);
			if (num < this.radius)
			{
				this.joystickCenter.anchoredPosition = new Vector2(this.clickPosition.x / (float)Screen.width * 960f - this.joystickRect.anchoredPosition.x, this.clickPosition.y / (float)Screen.width * 960f - this.joystickRect.anchoredPosition.y);
			}
			else
			{
				Vector2 vector = (new Vector2(this.clickPosition.x, this.clickPosition.y) / (float)Screen.width * 960f - this.joystickRect.anchoredPosition) * this.radius / num;
				this.joystickCenter.anchoredPosition = vector;
			}
			// During move teaching, the knob cannot go left of the background's x position.
			if (GamePanel.self.beTeachMove)
			{
				Vector2 anchoredPosition = this.joystickCenter.anchoredPosition;
				if (anchoredPosition.x < this.joystickBackground.anchoredPosition.x)
				{
					this.joystickCenter.anchoredPosition = new Vector2(this.joystickBackground.anchoredPosition.x, this.joystickCenter.anchoredPosition.y);
				}
			}
		}
		this.showDirectionFlag();
	}

	/// <summary>
	/// Knob x above 0 shows leftFlag1 and rightFlag2; x at or below 0 shows leftFlag2 and
	/// rightFlag1; idle shows leftFlag1 and rightFlag1. The activeSelf checks avoid redundant
	/// SetActive calls on every frame.
	/// </summary>
	private void showDirectionFlag()
	{
		if (this.isClick)
		{
			if (this.joystickCenter.anchoredPosition.x > 0f)
			{
				if (!this.leftFlag1.activeSelf)
				{
					this.leftFlag1.SetActive(true);
				}
				if (this.leftFlag2.activeSelf)
				{
					this.leftFlag2.SetActive(false);
				}
				if (this.rightFlag1.activeSelf)
				{
					this.rightFlag1.SetActive(false);
				}
				if (!this.rightFlag2.activeSelf)
				{
					this.rightFlag2.SetActive(true);
				}
			}
			else
			{
				if (this.leftFlag1.activeSelf)
				{
					this.leftFlag1.SetActive(false);
				}
				if (!this.leftFlag2.activeSelf)
				{
					this.leftFlag2.SetActive(true);
				}
				if (!this.rightFlag1.activeSelf)
				{
					this.rightFlag1.SetActive(true);
				}
				if (this.rightFlag2.activeSelf)
				{
					this.rightFlag2.SetActive(false);
				}
			}
		}
		else
		{
			this.leftFlag1.SetActive(true);
			this.leftFlag2.SetActive(false);
			this.rightFlag1.SetActive(true);
			this.rightFlag2.SetActive(false);
		}
	}

	/// <summary>
	/// The EventSystem calls this on pointer down once it finds a drag handler, so steering starts
	/// before the drag threshold is passed.
	/// </summary>
	public void OnInitializePotentialDrag(PointerEventData eventData)
	{
		this.ChangeAlpha(1f);
		this.clickPosition = eventData.position;
		this.isClick = true;
		PanelTeach.self.SetPointTeachBtn(true, TeachEnum.Teach_Move);
		GamePanel.self.SetFreeTeachClose();
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// This guard stops a later end or click event from recentring the knob again or repeating
		// the teaching callback.
		if (!this.isClick)
		{
			return;
		}
		this.ChangeAlpha(1f);
		this.joystickCenter.anchoredPosition = Vector2.zero;
		this.isClick = false;
		PanelTeach.self.SetPointTeachBtn(false, TeachEnum.Teach_Move);
	}

	public void OnDrag(PointerEventData eventData)
	{
		this.clickPosition = eventData.position;
		GamePanel.self.SetFreeTeachClose();
	}

	/// <summary>
	/// A tap without a drag still ends steering. The event data is unused, so passing null is
	/// harmless.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		this.OnEndDrag(null);
	}

	private void ChangeAlpha(float alphaValue)
	{
		// joystickCenter must carry a UI Image.
		this.joystickCenter.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, alphaValue);
	}

	public RectTransform joystickCenter;

	public RectTransform joystickBackground;

	public RectTransform joystickRect;

	public Transform leftFlag;

	public Transform rightFlag;

	private float radius;

	private GameObject leftFlag1;

	private GameObject leftFlag2;

	private GameObject rightFlag1;

	private GameObject rightFlag2;

	/// <summary>
	/// Stays true from pointer down until OnEndDrag. The other handlers here read it.
	/// </summary>
	[NonSerialized]
	public bool isClick;

	/// <summary>
	/// Stored in screen pixels and converted to reference units in JoystickController.
	/// </summary>
	private Vector2 clickPosition;
}
