using System;
using Boo.Lang;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tweener;
using pumpkin.text;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Runs a nine-slot item panel inside a loaded movie clip. Each slot shows an entry of
/// _global.currentItem, and clicking a slot makes that item the current weapon. The delete button
/// removes the current weapon after a confirm dialog, and the done button hands control back
/// through the callback.
/// </summary>
[System.Serializable]
public class bovverItem : EventDispatcher {	
	public MovieClip m_container;
	private GameObject _mainCharacter;
	private GameManager _global;
	/// <summary>
	/// Holds the slot clips item1MC to item9MC in order, so index i matches _global.currentItem[i];
	/// arrangeItemOrder rebuilds it.
	/// </summary>
	private UnityScript.Lang.Array itemContainer;
	/// <summary>
	/// When false, done removes the panel from its parent and weapon changes are sent to the
	/// character's AnimationControl; when true, neither happens.
	/// </summary>
	private bool _FLG;
	private ICallable _CallBackFunction;
	
	private MovieClip doneBTN;
	private MovieClip deleteBTN;
	private TextField txt1;
	
	private MovieClip bar1;
	private TextField bTxt1;
	private TextField bTxt2;
	private TextField txtTitle;
	
	private MovieClip fontMC;
	/// <summary>
	/// The confirm dialog currently shown; the okMC and cancelMC branches remove it from
	/// m_container.
	/// </summary>
	private MovieClip confirmMC;
	
	public bovverItem(string uri){
		m_container = new MovieClip(uri);
	}
	public virtual MovieClip getContainer(){
		return m_container;
	}
	/// <summary>
	/// Must run before any click, since the button and text fields stay null until here;
	/// arrangeItemOrder reads _global.currentItem and currentWeapon, so global must already hold
	/// them.
	/// </summary>
	public virtual void init(GameObject character , GameManager global ,bool FLG , ICallable CallBackFunc) {
		_global = global;
		_mainCharacter = character;
		_FLG = FLG;
		_CallBackFunction = CallBackFunc;
		
		arrangeItemOrder();
		
		doneBTN = (MovieClip)m_container.getChildByName("doneMC");
		deleteBTN = (MovieClip)m_container.getChildByName("deleteMC");
		fontMC = (MovieClip)m_container.getChildByName("fontMC");
		MovieClip chara = m_container.getChildByName<MovieClip>("charaMC");
		
		txtTitle = (TextField)m_container.getChildByName("txt2");
		txt1 = fontMC.getChildByName<TextField>("txt1");
			
		bar1 = fontMC.getChildByName<MovieClip>("bar1MC");
		bTxt1 = fontMC.getChildByName<TextField>("txt2");
		bTxt2 = fontMC.getChildByName<TextField>("txt3");
		// The character clip's frame is picked by global.characterType.
		chara.gotoAndStop(global.characterType);
		
		setBTN(doneBTN , true);
		setBTN(deleteBTN , true);
		
		txtTitle.text = "You can only carry 9 items";
		bar1.scaleX = 0;
		bTxt1.text = "0%";
		bTxt2.text = "0%";
		_global.setBasicData();
		_global.saveCurrent();
		updateWeaponInfo();
	}
	
	
	/// <summary>
	/// Redraws the info panel for _global.currentWeapon. For example, life 30 and maxLife 60 tween
	/// the bar to scale 0.5 over 0.4 s, strength 2 shows "+20%" and distanceRadius 0.15 shows
	/// "+15%".
	/// </summary>
	public virtual void updateWeaponInfo(){
			WeaponInfo temp = _global.getWeaponInfo();
			
			bar1.scaleX = 0;
			Debug.Log(":::"+_global.currentWeapon.life+"::::"+temp.maxLife);
			
			// Item id 1 gets a full bar at once, with no division.
			if(_global.currentWeapon.id == 1){
				bar1.scaleX = 1;
			}else{
				float b = UnityBuiltins.parseFloat(_global.currentWeapon.life) / UnityBuiltins.parseFloat(temp.maxLife);
				Tweener.addTween(bar1, new Hash { {"time", 0.4f}, {"scaleX", b}, {"transition", "easeOutSine"} });
			}
			txt1.text = temp.title;
			
			bTxt1.text = "+"+(temp.strength*10).ToString()+"%";
        	bTxt2.text = "+"+(temp.distanceRadius*100).ToString()+"%";
        	
		}
	/// <summary>
	/// All three listeners go to shared handlers that branch on the clip's name, so one call wires
	/// or unwires a slot, a panel button or a dialog button alike.
	/// </summary>
	public virtual void setBTN(MovieClip btn , bool flag){
		if(flag == true){	
			btn.buttonMode = true;
			btn.addEventListener(MouseEvent.CLICK , onPlayClick);
			btn.addEventListener(MouseEvent.MOUSE_ENTER , onButtonMouseEnter);
			btn.addEventListener(MouseEvent.MOUSE_LEAVE , onButtonMouseLeave);
		}else{
			btn.buttonMode = false;
			btn.removeEventListener(MouseEvent.CLICK , onPlayClick);
			btn.removeEventListener(MouseEvent.MOUSE_ENTER , onButtonMouseEnter);
			btn.removeEventListener(MouseEvent.MOUSE_LEAVE , onButtonMouseLeave);
			
		}
	}
	/// <summary>
	/// Slot clips, whose names start with "item", show their check mark on hover; other buttons
	/// grow to 1.3 over 0.15 s. Running tweens are removed first so a leave tween does not fight
	/// this one.
	/// </summary>
	public virtual void onButtonMouseEnter (CEvent e){
		var targetBTN = e.currentTarget as MovieClip;
		
		if(targetBTN.name.Substring(0 , 4) == "item"){
			var _mc = (MovieClip)targetBTN.getChildByName("checkMC");
			_mc.visible = true;
		}else{
			Tweener.removeTweens(targetBTN);
			Tweener.addTween(targetBTN, new Hash { {"time", 0.15f}, {"scaleX", 1.3f}, {"scaleY", 1.3f}, {"transition", "easeOutBack"} });
		}
	
	}
	/// <summary>
	/// Undoes the hover: hides the slot's check mark or shrinks the button back to scale 1.
	/// </summary>
	public virtual void onButtonMouseLeave(CEvent e){
		var targetBTN = e.currentTarget as MovieClip;
		
		if(targetBTN.name.Substring(0 , 4) == "item"){
			var _mc = (MovieClip)targetBTN.getChildByName("checkMC");
			_mc.visible = false;
		}else{		
			Tweener.removeTweens(targetBTN);
			Tweener.addTween(targetBTN, new Hash { {"time", 0.1f}, {"scaleX", 1}, {"scaleY", 1}, {"transition", "easeInBack"} });
		}
		
	}
	
	/// <summary>
	/// Dispatches on the clicked clip's name: doneMC, deleteMC, the dialog's okMC and cancelMC, or
	/// a slot.
	/// </summary>
	public virtual void onPlayClick(CEvent e){
		var targetBTN = e.currentTarget as MovieClip;
		
		if(targetBTN.name == "doneMC"){
			_global.playButtonSound(2);
			
			// Without _FLG the callback gets true and the panel detaches itself; with _FLG the
			// callback is called with no arguments and the panel stays.
			if(!_FLG){
				_CallBackFunction.Call(new object[] { true });
				var _parent = (pumpkin.display.Sprite)m_container.parent;
				
				_parent.removeChild(m_container);				
			}else{
				_CallBackFunction.Call(new object[0]);				
			}
		}else if(targetBTN.name == "deleteMC"){
			MovieClip _doneBTN;
			MovieClip _cancelBTN;
			TextField _txt1;
			TextField _txt2;
			
			
			_global.playButtonSound(1);
			
			// Item id 1 cannot be deleted: the dialog shows only CANCEL, moved to x 480, and the
			// title comes from weapons[0].
			if(_global.currentWeapon.id == 1){
				confirmMC = new MovieClip(_global.resourceRoot+"start_ui.swf:confirmMC");
				m_container.addChild(confirmMC);
				
				_doneBTN = confirmMC.getChildByName<MovieClip>("okMC");
				_cancelBTN = confirmMC.getChildByName<MovieClip>("cancelMC");
				
				_txt1 = confirmMC.getChildByName<TextField>("txt1");
				_txt2 = confirmMC.getChildByName<TextField>("txt2");
				
				_txt1.text = "YOU CAN NOT DELETE THIS ITEM";
				_txt2.text = _global.weapons[0].title;
				
				
				TextField _txt3 = _cancelBTN.getChildByName<TextField>("txt");
				_txt3.text = "CANCEL";
				
				_doneBTN.visible = false;
				setBTN(_cancelBTN , true);
				_cancelBTN.x = 480;
			}else{
				showAlertConfirm();
			}
		}else if(targetBTN.name == "okMC"){
			_global.playButtonSound(1);
			
			// Deletes the current weapon by its serial ID, then closes the dialog.
			deleteThis(_global.currentWeapon.serialID);
			
			m_container.removeChild(confirmMC);
		}else if(targetBTN.name == "cancelMC"){
			
			_global.playButtonSound(0);	
			m_container.removeChild(confirmMC);
		}else if(targetBTN.name.Substring(0,4) == "item"){
			
			// userData is the serialID that arrangeItemOrder stored; empty slots hold -100 and
			// have no listeners.
			int _sNumber = (int)targetBTN.userData;
			
			_global.playButtonSound(3);
			
			// Marks the clicked slot and unwires it so it cannot be picked again, then rewires
			// every other filled slot.
			for(var i=0; i<9; i++){
				MovieClip _mc = itemContainer[i] as MovieClip;				
				
				DisplayObject _check = _mc.getChildByName("checkMC");
				DisplayObject _bar = _mc.getChildByName("selectMC");
				
				if(object.Equals(_mc.userData, _sNumber)){
					Debug.Log("CHECL:::::"+_mc.userData +":::");
					_check.visible = true;
					_bar.visible = true;
					setBTN(_mc , false);
				}else{
					
					if(!object.Equals(_mc.userData, -100)){
						setBTN(_mc , true);
					}
					_check.visible = false;
					_bar.visible = false;
				}				
			}
			
			wpInfo curWeapon = null;
			
			// Finds the currentItem entry whose serialID matches the clicked slot.
			for(var j=0; j<9; j++){
				if(_global.currentItem[j].serialID == _sNumber){
					curWeapon = _global.currentItem[j];
					break;
				}
			}
			Debug.Log("CURRENT WEAPON:::"+_global.currentWeapon.life+":::"+curWeapon.life+"::::");
			updateCurrentWeapon(curWeapon);		
		}
	}
	/// <summary>
	/// Shows a two-button dialog, with OK at x 400 and CANCEL at x 595; OK leads to the okMC branch
	/// and then deleteThis.
	/// </summary>
	public virtual void showAlertConfirm(){
		var temp = _global.getWeaponInfo();
		
		confirmMC = new MovieClip(_global.resourceRoot+"start_ui.swf:confirmMC");
		m_container.addChild(confirmMC);
		
		var _doneBTN = confirmMC.getChildByName<MovieClip>("okMC");
		var _cancelBTN = confirmMC.getChildByName<MovieClip>("cancelMC");
		
		var _txt1 = confirmMC.getChildByName<TextField>("txt1");
		var _txt2 = confirmMC.getChildByName<TextField>("txt2");
		
		var _txt3 = _doneBTN.getChildByName<TextField>("txt");
		var _txt4 = _cancelBTN.getChildByName<TextField>("txt");
		
		_txt1.text = "DELETE THIS ITEM ?";
		_txt2.text = temp.title;
		
		_txt3.text = "OK";
		_txt4.text = "CANCEL";
		
		setBTN(_cancelBTN , true);
		setBTN(_doneBTN , true);	
		
		_doneBTN.x = 400;
		_cancelBTN.x = 595;
		
		
	}
	/// <summary>
	/// If the deleted item is the current weapon, the first slot with id 1 becomes current before
	/// the item is reset.
	/// </summary>
	public virtual void deleteThis(int n){
		if(n == _global.currentWeapon.serialID){
			for(var i=0; i<9; i++){
				if(_global.currentItem[i].id == 1){
					updateCurrentWeapon(_global.currentItem[i]);
				break;
				}
			}		
		}
		for(var j=0; j<9; j++){
			if(n == _global.currentItem[j].serialID){
				_global.currentItem[j].resetAll();
				break;
			}
		}
	
		// Compacts the list: with slots [A, removed, C, ...] the result is [A, C, ...], and the
		// freed positions at the end keep fresh wpInfo objects.
		wpInfo[] tempArr = new wpInfo[9];
		
		for(var k = 0; 9 > k; k++){
			tempArr[k] = new wpInfo();	
		}
		
		
		int tempNum = 0;
		for(var l = 0; l < 9; l++) {
			// Only entries whose serialID is not -100 are kept.
			if(_global.currentItem[l].serialID != -100){
				tempArr[tempNum] = _global.currentItem[l];
				tempNum++;
			}
		}
		
		_global.currentItem = tempArr;	
		
		// The compacted list is saved before the slots are redrawn from it.
		_global.saveCurrent();		
		
		arrangeItemOrder();		
	}
	/// <summary>
	/// Rebuilds the nine slots from _global.currentItem. Each slot's bgMC shows the frame of its
	/// slot number, and filled slots show weaponMC at the item's id. The current weapon's slot is
	/// marked and left without listeners, while other filled slots get listeners.
	/// </summary>
	public virtual void arrangeItemOrder(){		
		itemContainer = new UnityScript.Lang.Array();
		
		for(var i=0; i<9; i++){
			int _num = i+1;
			MovieClip _itemMC = m_container.getChildByName("item"+_num+"MC") as MovieClip;
			itemContainer.push(_itemMC);
			
			MovieClip _mc = (MovieClip)_itemMC.getChildByName("weaponMC");
			MovieClip _mc1 = (MovieClip)_itemMC.getChildByName("checkMC");
			MovieClip _mc2 = (MovieClip)_itemMC.getChildByName("bgMC");
			MovieClip _mc3 = (MovieClip)_itemMC.getChildByName("selectMC");
			
			_mc3.visible = false;
			_mc1.visible = false;
			
			_mc2.gotoAndStop(_num);
			// Child clips are kept from the mouse so hover and click stay with the slot clip,
			// whose name the handlers test.
			_mc3.mouseEnabled = false;
			_mc3.mouseChildrenEnabled = false;
			
			
			_mc.mouseEnabled = false;
			_mc.mouseChildrenEnabled = false;
			_mc1.mouseEnabled = false;
			_mc1.mouseChildrenEnabled = false;
			
			_mc.stop();
			_mc.visible = false;
			// Listeners left from an earlier arrangement are taken away first.
			setBTN(_itemMC, false);
			if(_global.currentItem[i].serialID != -100){
				_itemMC.userData = _global.currentItem[i].serialID;
				
				_mc.gotoAndStop(_global.currentItem[i].id);
				_mc.visible = true;
				
				if(_global.currentItem[i].serialID == _global.currentWeapon.serialID){
					_mc1.visible = true;
					_mc3.visible = true;
				}else{
					setBTN(_itemMC, true);
				}
				
				
			}else{
				// -100 marks an empty slot; the click loop skips rewiring it.
				_itemMC.userData = -100;
			
			}
		}
	}
	/// <summary>
	/// Called from a slot click and from deleteThis. It saves the new current weapon, tells the
	/// character unless _FLG is set, and refreshes the info panel.
	/// </summary>
	public virtual void updateCurrentWeapon(wpInfo _item){
		_global.currentWeapon = _item;	
		
		_global.setBasicData();
		_global.saveCurrent();
		
		
		if(!_FLG){
			Component _mySprite = _mainCharacter.GetComponent("AnimationControl");
			_mySprite.SendMessage("updateWeapon");
		}
		
		updateWeaponInfo();
	}
}
