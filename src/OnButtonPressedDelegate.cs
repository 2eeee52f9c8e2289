// ボタンが押された時の通知
public delegate void OnButtonPressedDelegate(EX2D_Button iButton);
