/// <summary>
/// Shows an "item found" popup built from a library movie clip, filling its header, message, icon
/// and two buttons from the weapon data at a given index. Construct it, then call init before
/// showing it, since init finds the named children and wires the button handlers. Both buttons
/// share one click handler, which tells them apart by child name and reports the choice to the
/// object tagged GameUI.
/// </summary>
[System.Serializable]
public class ItemFoundDialog: pumpkin.events.EventDispatcher{
public pumpkin.display.MovieClip m_container;
private pumpkin.display.MovieClip okMC;
private pumpkin.display.MovieClip cancelMC;
private int wpIndex;
private UnityEngine.GameObject _target;
public ItemFoundDialog (string uri):base(){
    m_container = new pumpkin.display.MovieClip(uri);
}
public virtual pumpkin.display.MovieClip getContainer(){
    return m_container;
}
/// <summary>
/// Expects children named okMC, cancelMC, txt1, txt2 and iconMC, and a txt child inside each
/// button.
/// </summary>
public virtual void init (GameManager _global, int num, UnityEngine.GameObject target){
    okMC = m_container.getChildByName<pumpkin.display.MovieClip>("okMC");
    cancelMC = m_container.getChildByName<pumpkin.display.MovieClip>("cancelMC");
    var headerTxt = m_container.getChildByName<pumpkin.text.TextField>("txt1");
    var contentTxt = m_container.getChildByName<pumpkin.text.TextField>("txt2");
    var icon = m_container.getChildByName<pumpkin.display.MovieClip>("iconMC");
    WeaponInfo itemData = _global.getWeaponData(num);
    var okTxt = okMC.getChildByName<pumpkin.text.TextField>("txt");
    var cancelTxt = cancelMC.getChildByName<pumpkin.text.TextField>("txt");
    headerTxt.text = "ITEM FOUND";
    contentTxt.text = "You have found " +itemData.title;
    // The icon's frame is chosen by the weapon id, so the clip's frames must line up with the ids.
    icon.gotoAndStop(itemData.id);
    okTxt.text = "OK";
    cancelTxt.text = "CANCEL";
    setBTN(cancelMC);
    setBTN(okMC);
    okMC.x = 400;
    cancelMC.x = 595;
    _target=target;
    wpIndex=num;
}
public virtual void setBTN(pumpkin.display.MovieClip btn){
    btn.buttonMode = true;
    btn.addEventListener(pumpkin.events.MouseEvent.CLICK, onPlayClick);
    btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER, onButtonMouseEnter);
    btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, onButtonMouseLeave);
}
public virtual void onButtonMouseEnter(pumpkin.events.CEvent e)
{
    var mc = e.currentTarget as pumpkin.display.MovieClip;
    // Running tweens are removed first so quick enter and leave events don't compete; the button
    // grows to 1.3 times its size over 0.15 seconds.
    pumpkin.tweener.Tweener.removeTweens(mc);
    pumpkin.tweener.Tweener.addTween(mc,new Boo.Lang.Hash
      {
        {"time", 0.15f},
        {"scaleX", 1.3f},
        {"scaleY", 1.3f},
        {"transition", "easeOutBack"}
      });
}
public virtual void onButtonMouseLeave(pumpkin.events.CEvent e)
{
    var mc = e.currentTarget as pumpkin.display.MovieClip;
    pumpkin.tweener.Tweener.removeTweens(mc);
    pumpkin.tweener.Tweener.addTween(mc,new Boo.Lang.Hash
      {
        {"time", 0.1f},
        {"scaleX", 1},
        {"scaleY", 1},
        {"transition", "easeInBack"}
      });
}
public virtual void onPlayClick(pumpkin.events.CEvent e)
{
    var mc = e.currentTarget as pumpkin.display.MovieClip;
    var gui = UnityEngine.GameObject.FindWithTag("GameUI");
    // setAlive is sent for either button; callItem then gets true for OK and false for cancel.
    gui.SendMessage("setAlive", true);
    if (mc.name == "okMC")
        gui.SendMessage("callItem", true);
    else if (mc.name == "cancelMC")
        gui.SendMessage("callItem", false);
}
}
