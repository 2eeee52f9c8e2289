// ダイアログで押されたボタンの通知
public delegate void EX2D_DialogCallback(EX2D_DialogButtonType clicked);
