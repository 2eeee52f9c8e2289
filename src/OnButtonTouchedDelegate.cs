// ボタンに触れた時の通知
public delegate void OnButtonTouchedDelegate(EX2D_Button iButton);
