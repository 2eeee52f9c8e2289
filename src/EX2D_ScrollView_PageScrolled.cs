// スクロールビューのページが変わった時の通知
public delegate void EX2D_ScrollView_PageScrolled(EX2D_ScrollView scrollView, int page);
