using UnityEngine;

public class BorderGaugeController : MonoBehaviour {		// 보더 수치 변화 관리

	public exSpriteBorder GaugeSprite;		// 바 스프라이트
	public exSpriteBorder AlterSprite;
	public string ValueFormat = "{0}/{1}";			// 수치 표현 포멧
	public float ValueChangeTime = 1f;				// 수치가 바뀌는데 걸리는 시간
	public float MaxSpriteLength;					// 스프라이트가 그려질 수 있는 최대 길이
	public float MinValue;							// 수치의 최소값
	public float MaxValue;							// 수치의 최대값
	public bool UseValuetext;						// 수치 텍스트 사용 여부
	public exSpriteFont ValueText;					// 수치 텍스트
	public GameObject CallBackTarget;				// 호출할 대상
	public string CallBackFuncName;					// 호출할 함수 명

	private float elapsedTime = 0f;					// 수치 변화에 흐른 시간
	private float currentValue;						// 현재 수치
	private float lastValue;						// 이전 수치
	public  bool isValueChanged = false;			// 수치가 변화되는지의 여부

	public void Init( float initValue, float maxValue ) {		// 수치 초기화
		MaxValue = maxValue;
		currentValue = initValue;
		lastValue = initValue;

		// A zero MaxValue would divide by zero; Update shows "----" text instead, but only when
		// UseValuetext is set.
		if( MaxValue == 0 ) { SetSpriteScale( 0 ); return; }

		SetSpriteScale( MaxSpriteLength * currentValue / MaxValue );
	}

	private void SetSpriteScale( float nextScale ) {		// 수치에 따라 스프라이트 크기 변경
        
        GaugeSprite.width = nextScale;
        GaugeSprite.Commit();

        if (AlterSprite != null)
        {
            AlterSprite.width = nextScale;
            AlterSprite.Commit();
        }

        // Widths under 1 hide the bars rather than drawing a sliver.
        if ( nextScale < 1 ) {
			GaugeSprite.enabled = false;
            if (AlterSprite != null) AlterSprite.enabled = false;
        }
		else {
			GaugeSprite.enabled = true;
            if (AlterSprite != null) AlterSprite.enabled = true;
        }
	}

	void Start() {
		elapsedTime = 0f;
        
        if ( GaugeSprite == null ) {
            try {
			    GaugeSprite = gameObject.GetComponent<exSpriteBorder>();
            }
            catch (System.Exception e) {
                if (!Property.release) Debug.Log("Gauge Sprite NOT found in this component " + e.Message );
            }
		}
	}
	
	void Update () {
		if( MaxValue == 0 && UseValuetext ) {
			ValueText.text = string.Format( ValueFormat, "----", "----" );
			return;
		}

		if( isValueChanged == true ) {
			elapsedTime += Time.deltaTime;
			if( elapsedTime <= ValueChangeTime ) {
				// Example: lastValue 100, currentValue 50, half of ValueChangeTime passed gives
				// 75.
				float value = Mathf.Lerp( lastValue, currentValue, elapsedTime / ValueChangeTime );
				SetSpriteScale( MaxSpriteLength * value / MaxValue );
			}
			else {
				// Snapping to the exact final width covers frames where deltaTime overshoots
				// ValueChangeTime, which would otherwise leave the bar short of its target.
				SetSpriteScale( MaxSpriteLength * currentValue / MaxValue );
				isValueChanged = false;
				GaugeSprite.enabled = GaugeSprite.width >= 1;
				if( AlterSprite != null ) AlterSprite.enabled = false;
				OnCompleteAnimation();
			}
		}

		if( UseValuetext && ValueText != null ) {
			// Outside an animation elapsedTime is never reset, so past ValueChangeTime the ratio
			// exceeds 1 and Lerp clamps it, showing currentValue; after Init with no SetValue it
			// is 0 and shows lastValue, equal to currentValue.
			float value = Mathf.Lerp( lastValue, currentValue, elapsedTime / ValueChangeTime );
			ValueText.text = string.Format( ValueFormat, Mathf.FloorToInt( value ), Mathf.FloorToInt( MaxValue ) );
		}
	}

	public float GetValue() {
		return currentValue;
	}

	public void SetValue( float val, bool useAlter ) { // 새 수치와 이전 수치 비교, 알터 스프라이트 사용시, 새 수치가 이전 수치보다 낮을 경우 알터 스프라이트 표시
		if( useAlter && val < lastValue ) {
			GaugeSprite.enabled = false;
			if( AlterSprite != null ) AlterSprite.enabled = true;
		}
		else {
			GaugeSprite.enabled = true;
			if( AlterSprite != null ) AlterSprite.enabled = false;
		}
		SetValue( val );
	}

	public void SetValue( float val ) {
		float value = Mathf.Clamp( val, MinValue, MaxValue );
		// lastValue takes the displayed target, not the mid-animation width, so a new value set
		// mid-animation restarts from the old target.
		lastValue = currentValue;
		currentValue = value;
		isValueChanged = true;
		elapsedTime = 0f;
	}

	private void OnCompleteAnimation() {			// 애니메이션 완료 콜백
		if( CallBackTarget != null ) {
			CallBackTarget.SendMessage( CallBackFuncName, SendMessageOptions.DontRequireReceiver );
		}
	}

	public void CanncelAnimation() {				// 애니메이션 취소
		// Pushing elapsedTime past ValueChangeTime makes the next Update take the finishing
		// branch: it snaps to currentValue, restores the bars and fires the callback.
		elapsedTime = ValueChangeTime + 1f;
	}
}
