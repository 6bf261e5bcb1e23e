/*
 * Abstract factory that builds UI elements from named style definitions and from plain Unity
 * objects, and offers grid and screen sizing helpers. Initialize, run from Awake unless already
 * done, initializes the icon database if one is set and indexes Styles by name. Every styled
 * creator then goes GetStyle, CheckIfStyleHasPrefab, CreateElement, so styles are usable only
 * after initialization, and it returns null after logging when the style or its prefab is missing.
 * Unstyled creators start from CreateEmpty and add components on top, as CreateMask and
 * CreateScrollView do.
 */
using CyleBex.Core.Interfaces;
using CyleBex.UI.Data;
using CyleBex.UI.Layout;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.UI
{
	public abstract class UIManager : MonoBehaviour, IInitializable
	{
		#region Public Variables
		[Header("UI Manager Defaults")]
		[Tooltip("UI styles supported by this manager")]
		public UIStyleDefinition[] Styles;
		[Tooltip("The default canvas prefab")]
		public Canvas DefaultCanvas;
		[Tooltip("The UI icon database")]
		public IconDatabase IconDatabase;
		#endregion
		#region Protected Variables
		/// <summary>
		/// Filled by PopulateNameToStyle; null until Initialize has run.
		/// </summary>
		protected Dictionary<string, UIStyleDefinition> nameToStyle;
		#endregion


		private void Awake()
		{
			if (!IsInitialized) { Initialize(); }
		}

		#region Properties
		public bool IsInitialized { get; protected set; } = false;
		#endregion

		#region Initialization
		public virtual void Initialize()
		{
			if (IconDatabase == null)
			{
				Debug.LogWarning("[UIManager] No icon database provided for UI manager! Did you forget to set it in the inspector?", this);
			}
			else
			{
				IconDatabase.Initialize();
			}
			PopulateNameToStyle();

			IsInitialized = true;
		}

		/// <summary>
		/// Dictionary.Add throws on a second style with the same Name, so style names must be
		/// unique.
		/// </summary>
		protected virtual void PopulateNameToStyle()
		{
			nameToStyle = new Dictionary<string, UIStyleDefinition>();
			for (int i = 0; i < Styles.Length; i++)
			{
				nameToStyle.Add(Styles[i].Name, Styles[i]);
			}
		}

		#endregion

		#region Retrieval Methods
		/// <summary>
		/// Unknown names log an error and yield null rather than throwing, and every styled creator
		/// checks for that null.
		/// </summary>
		public UIStyleDefinition GetStyle(string name)
		{
			if (!nameToStyle.ContainsKey(name))
			{
				Debug.LogErrorFormat(this, "[UIManager] No UI style with name \"{0}\" on this manager! Did you forget to add it?", name);
				return null;
			}
			return nameToStyle[name];
		}
		#endregion

		#region Creation Methods
		#region Element
		/// <summary>
		/// Instantiates the prefab under parent (at the scene root when parent is null), renames it
		/// only when a name is given so it otherwise keeps Unity's clone name, and then calls
		/// Initialize on it.
		/// </summary>
		public virtual TElement CreateElement<TElement>(TElement prefab, RectTransform parent, string name = null)
			where TElement : UIElement
		{
			var item = Instantiate(prefab, parent);
			item.gameObject.layer = 5;
			if (name != null) { item.name = name; }
			item.Initialize();
			return item;
		}
		#endregion
		#region Button
		/// <summary>
		/// When the style's Button prefab component is not a TButton, that component is destroyed
		/// and a TButton added to the same GameObject, which keeps the Button that UIButton
		/// requires. Only a swapped-in component gets Style set here; a prefab that already is a
		/// TButton keeps its own Style value.
		/// </summary>
		public virtual TButton CreateButton<TButton>
			(string style, RectTransform parent, string name = null, UnityEngine.Events.UnityAction onClick = null)
			where TButton : UIButton
		{
			var styleDefinition = GetStyle(style);
			if (styleDefinition == null || !CheckIfStyleHasPrefab(styleDefinition.Button, style, "Button"))
				return null;

			var item = CreateElement(styleDefinition.Button, parent, name);
			if (!(item is TButton))
			{
				var go = item.gameObject;
				DestroyImmediate(item);
				item = (UIButton)go.AddComponent<TButton>();
				item.Style = style;
			}
			// The listener goes on the Unity Button itself, which survives the component swap
			// above.
			if (onClick != null) { item.Button.onClick.AddListener(onClick); }

			return (TButton)item;
		}
		public virtual UIButton CreateButton
			(string style, RectTransform parent, string name = null, UnityEngine.Events.UnityAction onClick = null)
		{
			return CreateButton<UIButton>(style, parent, name, onClick);
		}
		#endregion
		#region ToggleButton
		/// <summary>
		/// Builds a plain styled button first, then reuses it if it already is a TToggleButton or
		/// otherwise replaces its UIButton component with a TToggleButton on the same GameObject,
		/// setting Style on the replacement.
		/// </summary>
		public virtual TToggleButton CreateToggleButton<TToggleButton>
			(string style, RectTransform parent, string name = "UI_Toggle Button", UnityEngine.Events.UnityAction<bool> onToggled = null)
			where TToggleButton : UIToggleButton
		{
			var button = CreateButton(style, parent, name);
			if (button == null) { return null; }
			var go = button.gameObject;

			TToggleButton toggleButton = null;
			if (button is TToggleButton) { toggleButton = (TToggleButton)button; }
			else
			{
				toggleButton = go.AddComponent<TToggleButton>();
				DestroyImmediate(button);
				toggleButton.Style = style;
			}
			// Listeners must be added after the toggle button's Initialize, which creates a fresh
			// OnToggled event and so drops any added before it.
			if (onToggled != null) { toggleButton.OnToggled.AddListener(onToggled); }

			return toggleButton;
		}
		public UIToggleButton CreateToggleButton
			(string style, RectTransform parent, string name = "UI_Toggle Button", UnityEngine.Events.UnityAction<bool> onToggled = null)
		{
			return CreateToggleButton<UIToggleButton>(style, parent, name, onToggled);
		}
		#endregion
		#region Screen
		/// <summary>
		/// Unlike CreateButton, no component swap happens: the Screen prefab must already carry a
		/// TScreen, since the cast throws otherwise. Each screen gets its own Canvas and
		/// GraphicRaycaster, making it a nested canvas that receives pointer raycasts.
		/// </summary>
		public virtual TScreen CreateScreen<TScreen>
			(string style, RectTransform parent, string name = null)
			where TScreen : UIScreen
		{
			var styleDefinition = GetStyle(style);
			if (styleDefinition == null || !CheckIfStyleHasPrefab(styleDefinition.Screen, style, "Screen"))
				return null;

			var item = (TScreen)CreateElement(styleDefinition.Screen, parent, name);
			item.gameObject.AddComponent<Canvas>();
			item.gameObject.AddComponent<GraphicRaycaster>();

			return item;
		}
		#endregion
		#region Text
		/// <summary>
		/// Text and raycastTarget are set after CreateElement, whose Initialize call locates the
		/// text component that Text and Graphic forward to; the prefab must already be a TText or
		/// the cast throws.
		/// </summary>
		public virtual TText CreateText<TText>
			(string style, string text, RectTransform parent, string name = "UI_Text", bool raycastTarget = false)
			where TText : UIText
		{
			var styleDefinition = GetStyle(style);
			if (styleDefinition == null || !CheckIfStyleHasPrefab(styleDefinition.Text, style, "Text"))
				return null;

			var item = (TText)CreateElement(styleDefinition.Text, parent, name);
			item.Text = text;
			item.Graphic.raycastTarget = raycastTarget;

			return item;
		}
		#endregion
		#region Image
		/// <summary>
		/// Configures the prefab's ImageElement, which must be assigned on the prefab; a null
		/// sourceImage clears its sprite.
		/// </summary>
		public virtual TImage CreateImage<TImage>
			(string style, string name = "UI_Image", RectTransform parent = null, Sprite sourceImage = null, bool preserveAspect = true, bool raycastTarget = false)
			where TImage : UIImage
		{
			var styleDefinition = GetStyle(style);
			if (styleDefinition == null || !CheckIfStyleHasPrefab(styleDefinition.Image, style, "Image"))
				return null;

			var item = (TImage)CreateElement(styleDefinition.Image, parent, name);
			item.ImageElement.sprite = sourceImage;
			item.ImageElement.preserveAspect = preserveAspect;
			item.ImageElement.raycastTarget = raycastTarget;

			return item;
		}
		/// <summary>
		/// Instantiates DefaultCanvas and names it; with a parent it is attached keeping its local
		/// values, and only when an ancestor canvas exists is it stretched over the parent via
		/// SetCanvasAsChild.
		/// </summary>
		public virtual Canvas CreateCanvas(string name, RectTransform parent = null)
		{
			Canvas canvas = Instantiate(DefaultCanvas);
			canvas.gameObject.name = name;

			if (parent != null)
			{
				canvas.transform.SetParent(parent, false);
				// Looked up from the parent, so the canvas's own Canvas is not found.
				if (parent.GetComponentInParent<Canvas>())
				{
					SetCanvasAsChild(canvas);
				}
			}

			return canvas;
		}
		#region Icon Named
		/// <summary>
		/// Resolves the icon by name through IconDatabase and forwards to the Sprite overload; a
		/// null name passes a null sprite without consulting the database.
		/// </summary>
		public virtual TImage CreateImage<TImage>
			(string style, string name = "UI_Image", RectTransform parent = null, string sourceImageName = null, bool preserveAspect = true, bool raycastTarget = false)
			where TImage : UIImage
		{
			Sprite icon = null;
			if (sourceImageName != null) { icon = IconDatabase.GetIcon(sourceImageName); }
			return CreateImage<TImage>(style, name, parent, icon, preserveAspect, raycastTarget);
		}
		#endregion
		#endregion
		/// <summary>
		/// Builds an Image on a fresh empty object; the sprite is assigned only when one is given,
		/// so a null leaves the Image without a sprite.
		/// </summary>
		public virtual Image CreateImage
			(string name = "UI_Image", RectTransform parent = null, Sprite sourceImage = null, bool preserveAspect = true, bool raycastTarget = false)
		{
			var element = CreateEmpty(name, parent).gameObject;
			var image = element.AddComponent<Image>();
			if (sourceImage) { image.sprite = sourceImage; }
			image.preserveAspect = preserveAspect;
			image.raycastTarget = raycastTarget;

			return image;
		}
		#region Icon Named
		/// <summary>
		/// Same as the Sprite overload after looking iconName up in IconDatabase; a null name skips
		/// the lookup.
		/// </summary>
		public virtual Image CreateImage
			(string name = "UI_Image", RectTransform parent = null, string iconName = null, bool preserveAspect = true, bool raycastTarget = false)
		{
			return CreateImage(name, parent, iconName != null ? IconDatabase.GetIcon(iconName) : null, preserveAspect, raycastTarget);
		}
		#endregion
		#region Scroll View
		/// <summary>
		/// Builds scroll view, then UI_Viewport (a masking image) under it, then UI_Content under
		/// that, and wires a ScrollRect to them with elastic movement, elasticity 0.1 and no
		/// scrollbars.
		/// </summary>
		public virtual ScrollRect CreateScrollView(
			string name = "UI_Scroll View",
			RectTransform parent = null,
			Sprite maskSprite = null,
			bool scrollHorizontal = false,
			bool scrollVertical = true,
			bool hasInertia = true,
			float decelerationRate = 0.135f,
			float scrollSensitivity = 1f,
			UnityEngine.Events.UnityAction<Vector2> onValueChanged = null)
		{
			// Default mask sprite
			if (maskSprite == null) { maskSprite = Constants.UI.SourcePixel; }

			// Create object
			RectTransform scrollView = CreateEmpty(name, parent);

			// Create viewport as child of UI Scroll View
			var viewport = CreateMask("UI_Viewport", scrollView, maskSprite, Image.Type.Simple, false, false);
			viewport.rectTransform.SetAnchors(AnchorType.Stretch);
			viewport.rectTransform.StretchToFill();

			// Create content as child of viewport
			RectTransform content = CreateEmpty("UI_Content", viewport.rectTransform);
			// When both directions are enabled the horizontal layout wins: content is anchored
			// left and stretched vertically. With only vertical scrolling it is anchored to the
			// top and stretched horizontally; with neither, content keeps its default anchors.
			if (scrollHorizontal)
			{
				content.SetAnchors(AnchorType.StretchLeft);
				content.SetVerticalStretchPositions(0, 0);
				content.SetXPos(0);
			}
			else if (scrollVertical)
			{
				content.SetAnchors(AnchorType.TopStretch);
				content.SetHorizontalStretchPositions(0, 0);
				content.SetYPos(0);
			}

			// Add scroll view component
			var scrollRect = scrollView.gameObject.AddComponent<ScrollRect>();
			scrollRect.content = content;
			scrollRect.horizontal = scrollHorizontal;
			scrollRect.vertical = scrollVertical;
			scrollRect.movementType = ScrollRect.MovementType.Elastic;
			scrollRect.elasticity = 0.1f;
			scrollRect.inertia = hasInertia;
			scrollRect.decelerationRate = decelerationRate;
			scrollRect.scrollSensitivity = scrollSensitivity;
			scrollRect.viewport = viewport.rectTransform;
			scrollRect.horizontalScrollbar = null;
			scrollRect.verticalScrollbar = null;
			if (onValueChanged != null) { scrollRect.onValueChanged.AddListener(onValueChanged); }

			return scrollRect;
		}
		#endregion
		#region Mask
		/// <summary>
		/// The mask's image is built with raycastTarget false; with showMaskGraphic false the image
		/// is not drawn but still defines the clipping area.
		/// </summary>
		public virtual Mask CreateMask(
			string name = "UI_Mask",
			RectTransform parent = null,
			Sprite maskImage = null,
			Image.Type imageType = Image.Type.Simple,
			bool preserveAspect = false,
			bool showMaskGraphic = false)
		{
			var maskImg = CreateImage(name, parent, maskImage, preserveAspect, false);
			maskImg.type = imageType;
			var mask = maskImg.gameObject.AddComponent<Mask>();
			mask.showMaskGraphic = showMaskGraphic;
			return mask;
		}
		#endregion
		#region Empty Object
		/// <summary>
		/// Adding RectTransform replaces the new object's Transform; SetParent with
		/// worldPositionStays false keeps local values, and a null parent leaves the object at the
		/// scene root.
		/// </summary>
		public virtual RectTransform CreateEmpty(string name, RectTransform parent = null)
		{
			var go = new GameObject(name);
			go.layer = 5;
			var element = go.AddComponent<RectTransform>();
			element.SetParent(parent, false);
			return element;
		}
		#endregion
		/// <summary>
		/// Stretches the canvas over its parent with zero offsets and removes its CanvasScaler.
		/// </summary>
		public virtual void SetCanvasAsChild(Canvas canvas)
		{
			RectTransform t = (RectTransform)canvas.transform;
			t.SetAnchors(AnchorType.Stretch);
			t.SetStretchPositions(0, 0, 0, 0);
			DestroyImmediate(canvas.GetComponent<CanvasScaler>());
		}
		#endregion

		#region Grid Layout Helper Methods
		/// <summary>
		/// The rectangle spans cells (startRow, startCol) through (endRow, endCol) as grid.GetRect
		/// computes it; anchors are forced to top-left first so elements placed on one grid share
		/// the same reference corner.
		/// </summary>
		public void ApplyGrid(RectTransform transform, LayoutGrid grid, int startRow, int startCol, int endRow, int endCol)
		{
			transform.SetAnchors(AnchorType.TopLeft);
			transform.TransformToRect(grid.GetRect(startRow, startCol, endRow, endCol));
		}
		public void ApplyGridRow(RectTransform transform, LayoutGrid grid, int row)
		{
			transform.SetAnchors(AnchorType.TopLeft);
			transform.TransformToRect(grid.GetHorizontalRect(row));
		}
		/// <summary>
		/// Single cell: the same row and column serve as both start and end.
		/// </summary>
		public void ApplyGrid(RectTransform transform, LayoutGrid grid, int row, int col)
		{
			ApplyGrid(transform, grid, row, col, row, col);
		}
		#endregion

		#region Screen Size Helper Methods
		/// <summary>
		/// Resizes the screen so its content area matches grid.Size while keeping the margin
		/// between screen and content area, then writes the resulting content size back into the
		/// caller's grid through ref.
		/// </summary>
		public void ResizeScreenToGrid(UIScreen screen, ref LayoutGrid grid)
		{
			SetScreenSizeFromContent(screen, grid.Size);
			grid.ContainerSize = screen.ContentArea.GetSize();
		}
		/// <summary>
		/// Example: a 500x400 screen with a 460x340 content area gives a difference of 40x60, so a
		/// 300x200 content size sets the screen to 340x260.
		/// </summary>
		protected void SetScreenSizeFromContent(UIScreen screen, Vector2 contentSize)
		{
			var diff = screen.RectTransform.GetSize() - screen.ContentArea.GetSize();
			screen.RectTransform.SetSize(diff + contentSize);
		}
		protected void SetScreenHeightFromContent(UIScreen screen, float contentHeight)
		{
			var diff = screen.RectTransform.GetHeight() - screen.ContentArea.GetHeight();
			screen.RectTransform.SetHeight(diff + contentHeight);
		}
		protected void SetScreenWidthFromContent(UIScreen screen, float contentWidth)
		{
			var diff = screen.RectTransform.GetWidth() - screen.ContentArea.GetWidth();
			screen.RectTransform.SetWidth(diff + contentWidth);
		}
		#endregion

		#region Utility Methods
		/// <summary>
		/// Uses Unity's object-to-bool conversion, so a destroyed prefab counts as missing just
		/// like null; the log does not stop anything, and callers return null on false.
		/// </summary>
		protected bool CheckIfStyleHasPrefab(UIElement field, string style, string fieldName)
		{
			if (!field) { Debug.LogErrorFormat("Style \"{0}\" does not have a {1} prefab!", style, fieldName); }
			return field;
		}
		#endregion
	}
}
