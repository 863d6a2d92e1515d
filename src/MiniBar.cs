/*
 * Drives an item panel that slides between two heights and lets the player pick and spend shop
 * items. Start scales the panel texture to the screen width relative to 800 px, hides the item
 * slots and finds the level state, a valid main state machine and the orbit camera. It then
 * refreshes the counts and leaves the panel disabled. Update runs per PANEL_STATE: closed and open
 * ease the panel's y position and turn a press and release on the corner hotspot into Open or
 * Close. The open state also selects items, and UseItem spends them through main before
 * UpdateItems refreshes the counts.
 */
using System;
using UnityEngine;

[Serializable]
public  class MiniBar : MonoBehaviour
{
	    /// <summary>
	    /// Item slots; mouseDownOnIndex and selectedIndex are indices into this array.
	    /// </summary>
	    public Transform[] items ;
            /// <summary>
            /// Holds a PANEL_STATE cast to int; in disabled, Update does nothing until state is set
            /// or Open is called.
            /// </summary>
            public int state ;
            /// <summary>
            /// Serves both as the world y target and as the fraction of sHeight that item hit bands
            /// are offset by.
            /// </summary>
            public float openOffset ;
            public float closedOffset ;
            /// <summary>
            /// Time of the last Open or Close; presses within 0.25 s of it are not registered.
            /// </summary>
            private float lastClick ;
            private LevelStateMachine levelState ;
            public MainStateMachine main ;
            public Camera cam ;
            private int mouseDownOnIndex  = -1;
            private int selectedIndex  = -1;
            private ShopItem selectedType ;
            private float startTime  = -1;
            /// <summary>
            /// Set on press over the hotspot, so Open or Close needs both the press and the release
            /// there.
            /// </summary>
            private bool mouseDownOnChest ;
            [NonSerialized]
            private static  float defaultSize ;
            private float sizeSelectionFactor  = 0.9f;
            private float defaultSizeSelectionFactor  = 0.6f;
            public virtual void  Start (){
	transform.position = new Vector3 (0, 0, -2);
	// For example, a 1600 px wide screen gives ratio 2, so a 100x50 inset at (10,10) becomes
	// 200x100 at (20,20).
	float ratio = Screen.width/800.0f;
	Rect inset = guiTexture.pixelInset;
	inset.width = inset.width * ratio;
	inset.height = inset.height *ratio ;
	inset.x = inset.x * ratio;
	inset.y = inset.y * ratio;
	guiTexture.pixelInset = inset;
	closedOffset = 0;
	openOffset = 0.72f;
	EnableItems(false);
	levelState = (LevelStateMachine)FindObjectOfType(typeof(LevelStateMachine));
	// If several are valid, the last one found wins.
	foreach (MainStateMachine xMain in FindObjectsOfType(typeof(MainStateMachine)) )
		if (xMain.valid)
			main = xMain;
	OrbitCamera xCam = (OrbitCamera)FindObjectOfType(typeof(OrbitCamera));
	if (xCam)
		cam = xCam.cam.camera;
	UpdateItems();
	startTime = Time.time;
	Vector3 pos = transform.position;
	pos.y = -0.25f;
	transform.position = pos;
	state = (int)PANEL_STATE.disabled;
	// Destroy takes effect at the end of the frame, so the rest of Start still runs.
	if (main && main.isPC)
		Destroy(gameObject);
        
	// Exits after the first slot; an empty array leaves defaultSize unchanged.
	for (int i =0; i < items.Length; i++ )
	{
		Transform item = items[i];	
		defaultSize = item.guiTexture.pixelInset.width;
		break;
	}
	if (Screen.width >= 600){
		sizeSelectionFactor = 1.5f;
		defaultSizeSelectionFactor = 1.0f;
	}
}

           public virtual void  Update (){
	float sHeight = Screen.height;
	float time = Time.time;
	float mX = Input.mousePosition.x;
	float mY = Input.mousePosition.y;
	float velocity = 0;
	int i;
	Transform item;
	Rect inset;
	Vector3 pos;
	switch ((PANEL_STATE)state)
	{
		case PANEL_STATE.closed :
			pos = transform.position;
			pos.y = Mathf.SmoothDamp(transform.position.y, closedOffset, ref velocity, 0.01f);
			transform.position = pos;
			// The closed hotspot is bottom left, and both bounds come from the panel width: width
			// 400 gives x < 100 and y < 60.
			if (Input.GetMouseButtonDown(0) && time > lastClick + 0.25f)
				if (mX < guiTexture.pixelInset.width*0.25f)
					if (mY < guiTexture.pixelInset.width*0.15f)
						mouseDownOnChest = true;
			if (Input.GetMouseButtonUp(0))
			{
				if (mX < guiTexture.pixelInset.width*0.25f)
					if (mY < guiTexture.pixelInset.width*0.15f)
						if (mouseDownOnChest)
							Open();
				mouseDownOnChest = false;
			}
			break;
		case PANEL_STATE.open :
			pos = transform.position;
			pos.y = Mathf.SmoothDamp(transform.position.y, openOffset, ref velocity, 0.01f);
			transform.position = pos;
			if (Input.GetMouseButtonDown(0)&& time > lastClick + 0.25f)
			{
				if (mX < guiTexture.pixelInset.width*0.25f)
				{
					// When open, the hotspot moves to the top: y above sHeight minus 0.15 of the
					// width.
					if (mY > sHeight-guiTexture.pixelInset.width*0.15f)
						mouseDownOnChest = true;
					else
					{
						// Only y bands are tested here, since x is already limited by the outer
						// check; a later slot overrides an earlier one where bands overlap.
						for (i =0; i < items.Length; i++ )
						{
							item = items[i];
							if (item)
								if (mY > sHeight*openOffset+item.guiTexture.pixelInset.y)
									if (mY < sHeight*openOffset+item.guiTexture.pixelInset.y+item.guiTexture.pixelInset.height)
										mouseDownOnIndex = i;
						}
					}
				}
				else
				{
					// A press right of the strip spends the selection; UseItem raycasts from this
					// mouse position.
					if (selectedIndex >= 0)
						UseItem();
					selectedIndex = -1;
				}
			}
			// With a selection, the chosen slot is drawn brighter and larger and the rest darker
			// and smaller; with none, all are drawn at the small size.
			for (i=0; i < items.Length; i++)
			{
				item = items[i];
				if (item)
				{
					if (selectedIndex >= 0)
					{
						if (i == selectedIndex)
						{
							item.guiTexture.color = new Color (0.5f,0.5f,0.5f,0.5f);
							inset = item.guiTexture.pixelInset;
							inset.width = sizeSelectionFactor*defaultSize;
							inset.height = sizeSelectionFactor*defaultSize;
							item.guiTexture.pixelInset = inset;
						}
						else
						{
							item.guiTexture.color = new Color (0.25f,0.25f,0.25f,0.5f);
							inset = item.guiTexture.pixelInset;
							inset.width = defaultSizeSelectionFactor*defaultSize;
							inset.height = defaultSizeSelectionFactor*defaultSize;
							item.guiTexture.pixelInset = inset;
						}
					}
					else
					{
						item.guiTexture.color = new Color (0.5f,0.5f,0.5f,0.5f);
						inset = item.guiTexture.pixelInset;
						inset.width = defaultSizeSelectionFactor*defaultSize;
						inset.height = defaultSizeSelectionFactor*defaultSize;
						item.guiTexture.pixelInset = inset;
					}
				}
			}
			// Applied after the loop so the pressed slot stays enlarged over the sizing just set.
			if (mouseDownOnIndex >= 0)
			{
				item = items[mouseDownOnIndex];
				inset = item.guiTexture.pixelInset;
				inset.width = sizeSelectionFactor*defaultSize;
				inset.height = sizeSelectionFactor*defaultSize;
				item.guiTexture.pixelInset = inset;
			}
			if (Input.GetMouseButtonUp(0))
			{
				if (mX < guiTexture.pixelInset.width*0.25f)
				{
					if (mY > sHeight-guiTexture.pixelInset.width*0.15f && mouseDownOnChest)
						Close();
					else
					{
						i = mouseDownOnIndex;
						if (i >= 0)
						{
							item = items[i];
							// The release must still be inside the pressed slot's band to select
							// it.
							if (mY > (sHeight*openOffset+item.guiTexture.pixelInset.y))
								if (mY < (sHeight*openOffset+item.guiTexture.pixelInset.y+item.guiTexture.pixelInset.height))
								{
									selectedIndex = i;
									selectedType = ((MiniBarItem)item.GetComponent(typeof(MiniBarItem))).itemType;
									if (main)
									{
										// A count of zero cancels the selection; ExtraTime is
										// spent at once instead of waiting for a target press.
										if (main.GetItemCount(selectedType) <= 0)
											selectedIndex = -1;
										else
											switch (selectedType)
											{
												case    ShopItem.ExtraTime    :
													UseItem();
													selectedIndex =-1;
													break;
											}
									}
								}
						}
					}
				}
				// Cleared on every release, whether or not anything was chosen.
				mouseDownOnIndex = -1;
				mouseDownOnChest = false;
			}
			break;
		case PANEL_STATE.closedTemp :
			// startTime is set in Start, so this becomes closed 5 s after the panel starts.
			if (time > startTime+5)
			{
				state = (int)PANEL_STATE.closed;
			}
			break;
		case PANEL_STATE.disabled :
			break;
	}
}

            public virtual void  Open (){
	lastClick = Time.time;
	state = (int)PANEL_STATE.open;
	EnableItems(true);
}

            public virtual void  Close (){
	lastClick = Time.time;
	state = (int)PANEL_STATE.closed;
	EnableItems(false);
	selectedIndex = -1;
}

            /// <summary>
            /// Toggles each slot's texture and, if present, the GUIText on its first child.
            /// </summary>
            public virtual void  EnableItems ( bool enable  ){
	foreach (Transform item in items )
		if (item.guiTexture)
	{
			item.guiTexture.enabled = enable;
		if (item.childCount > 0)
			if (item.GetChild(0).guiText)
				item.GetChild(0).guiText.enabled = enable;
	}
}

            /// <summary>
            /// A missing main or a negative count shows as 0; the texture is localized again on
            /// every call.
            /// </summary>
            public virtual void  UpdateItems (){
	foreach (Transform item in items)
		if (item)
	{
		MiniBarItem miniBarItem = (MiniBarItem)item.GetComponent(typeof(MiniBarItem));
		if (miniBarItem)
		{
			int quantity = 0;
			if (main)
				quantity = main.GetItemCount(miniBarItem.itemType);
			if (quantity < 0)
				quantity = 0;
			miniBarItem.UpdateQuantity(quantity);
		}
		GUITexture tex = (GUITexture)item.GetComponent(typeof(GUITexture));
		if (tex)
			tex.texture = Localization.LocalizeImage((Texture2D)tex.texture);
	}
	
}

            /// <summary>
            /// ExtraTime always adds 30 to timeRemaining and consumes one item. Other items use the
            /// raycast hits in array order, which RaycastAll does not sort by distance. At most one
            /// target is affected, and the item is consumed only if a hit matched.
            /// </summary>
            public virtual void  UseItem (){
	switch (selectedType)
	{
			case ShopItem.ExtraTime :
				levelState.timeRemaining += 30;
				main.RemoveItem(selectedType);
				levelState.UpdateHourGlass();
				break;
			default :
				Ray ray = cam.ScreenPointToRay (Input.mousePosition);
	            RaycastHit[] hits = Physics.RaycastAll(ray);
	            bool hasUsed = false;				
				if (hits.Length > 0)
				{
					for (int i =0; i < hits.Length; i++)
					if (!hasUsed)
					{
						RaycastHit hit = hits[i];
						switch (selectedType)
						{
							case ShopItem.Telekinesis :
								Switch xSwitch = (Switch)hit.collider.transform.GetComponent(typeof(Switch));
								if (xSwitch)
								{
									hasUsed = true;
									xSwitch.isPressureSwitch = false;
									// Clearing isPressureSwitch first lets the switch be toggled
									// to the opposite of its current state.
									xSwitch.SwitchOn(!xSwitch.switchState);
								}
								break;
							case ShopItem.DeathTouch :
								Golem xGol = (Golem)hit.collider.transform.GetComponent(typeof(Golem));
								if (xGol)
									if (xGol.isEnemy)
								{
									hasUsed = true;
									// The enemy golem is killed with respawn turned off.
									xGol.canRespawn = false;
									xGol.Die();
								}
								break;
						}
					}
				}
				if (hasUsed)
					main.RemoveItem(selectedType);
				break;
	}
	UpdateItems();
}
}
