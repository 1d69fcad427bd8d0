/*
 * Converts between device pixels, the centred UI coordinate space (origin at the screen middle,
 * scaled to the UI width) and world positions, and also fits GUIText strings to a width, masks
 * passwords, lays out arc buttons, crops textures and picks sprite names. The centred space is the
 * hub: world points go through a camera's WorldToScreenPoint and then ScreenPointToUIScreen, and
 * UIScreenPointToScreen inverts that for rays. Width and scale come from the WidgetManager
 * singleton. The text helpers measure by repeatedly assigning guiText.text, so they leave the
 * GUIText showing their result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public static class GUIUtil
{
	// 최대 사이즈.
	public const int STANDARD_SCREEN_WIDTH = 1280;
	public const int STANDARD_SCREEN_HEIGHT = 720;
	
	/// <summary>
	/// Used as the divisor for the Y scale, so at 1 the Y axis gets exactly the X scale factor.
	/// </summary>
	public const float STANDARD_SCREEN_ASPECT = 1f; 

	/// <summary>
	/// The Rect constructor takes width and height, so with xMin 0 this covers the whole screen and
	/// every inset computed from it comes out zero.
	/// </summary>
	public static Rect GetSafeArea()
	{
		float xMin = 0;
		float yMin = 0;
		float xMax = Screen.width;
		float yMax = Screen.height;

		return new Rect (xMin, yMin, xMax, yMax);

	}
	
	/// <summary>
	/// Turns the safe-area inset on the given side into UI units; the UIRoot is looked up in the
	/// parents first, falling back to the WidgetManager's root.
	/// </summary>
	public static Vector2 GetPixelOffsetOfSafeArea(GameObject self, TAnchor.Side side)
	{
		Rect area = GetSafeArea();

		UIRoot uiRoot = GOHelper.GetComponentInParent<UIRoot>(self, true);
		
		if (uiRoot == null)
			uiRoot = ManagerBase<WidgetManager>.Instance.GetUIRoot();

		// Integer ceiling of activeHeight times the screen aspect, e.g. 720 on 1920x1080 gives
		// (1382400+1079)/1080 = 1280.
		int safeWidth = (uiRoot.activeHeight * Screen.width + Screen.height - 1) / Screen.height;
		int safeHeight = uiRoot.activeHeight;
		switch (side)
		{
		case TAnchor.Side.BottomLeft:
			// Right and bottom insets are negated or taken from the max edge, so they point inward
			// from that edge.
			return new Vector2(area.x * safeWidth / Screen.width, -(((int)area.yMax - Screen.height) * safeHeight / Screen.height));
		case TAnchor.Side.Left:
			return new Vector2(area.x * safeWidth / Screen.width, 0);
		case TAnchor.Side.TopLeft:
			return new Vector2(area.x * safeWidth / Screen.width, area.y * safeHeight / Screen.height);
		case TAnchor.Side.Top:
			return new Vector2(0, area.y);
		case TAnchor.Side.TopRight:
			return new Vector2(((int)area.xMax - Screen.width) * safeWidth / Screen.width, area.y * safeHeight / Screen.height);
		case TAnchor.Side.Right:
			return new Vector2(((int)area.xMax - Screen.width) * safeWidth / Screen.width, 0);
		case TAnchor.Side.BottomRight:
			return new Vector2(((int)area.xMax - Screen.width) * safeWidth / Screen.width, -(((int)area.yMax - Screen.height) * safeHeight / Screen.height));
		case TAnchor.Side.Bottom:
			return new Vector2(0, -((int)area.yMax - Screen.height)) * safeHeight / Screen.height;
		case TAnchor.Side.Center:
			return Vector2.zero;
		}

		return Vector2.zero;

	}

	// Middle이 0,0인 메뉴에서 x,y를 NGUI 스크린 좌표로 바꿔줍니다.
	// NGUI 스크린 좌표는 왼쪽 하단이 0,0이고 오른쪽 위쪽이 width값,activeHeigt값입니다.
	public static Vector2 ScreenPointToUIScreen(int manualWidth, float x, float y)
	{
		// Screen.width / 2 is integer division, so odd screen sizes shift the centre by half a
		// pixel.
		float centerX = x - Screen.width / 2;
		float centerY = y - Screen.height / 2;
		centerX = centerX * manualWidth / Screen.width;

		// Y is scaled by the same width ratio as X, e.g. 1920x1080 with manualWidth 1280 maps the
		// top-right pixel corner (1920,1080) to (640,360).
		centerY = centerY * (manualWidth / (float)Screen.width) / GUIUtil.STANDARD_SCREEN_ASPECT;
		
		return new Vector2(centerX, centerY);
	}
	
	//Middle 0,0 형식으로 계산합니다.
	public static Vector2 UIScreenPointToScreen(int manualWidth, float x, float y)
	{
		// Exact inverse of ScreenPointToUIScreen: (640,360) with manualWidth 1280 on 1920x1080
		// returns (1920,1080).
		float rlt1 = x * Screen.width / manualWidth;
		float rlt2 = 
			y * Screen.width / manualWidth / GUIUtil.STANDARD_SCREEN_ASPECT;
		
		float rltX = rlt1 + Screen.width / 2;
		float rltY = rlt2 + Screen.height / 2;
		return new Vector2(rltX, rltY);
	}
	
	// middle 0,0인 ui 스크린 좌표로환산됩니다.
	public static Vector2 UIWorldToUIScreenPoint(this Vector3 uiWorldPos)
	{
		// Uses the UI camera, unlike TownWorldToUIScreenPoint, which uses the scene's main camera.
		Vector3 actualScreenPos = 
			ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(uiWorldPos);
		
		// middle 0,0 좌표를 계산
		return ScreenPointToUIScreen(ManagerBase<WidgetManager>.Instance.GetWidth(), actualScreenPos.x, actualScreenPos.y);
	}

	public static Vector2 TownWorldToUIScreenPoint(int manualWidth, Vector3 worldPos)
	{
		Vector3 actualScreenPos = 
			GameManager.Scene.MainCamera.WorldToScreenPoint(worldPos);
		// 마을에서는 필요에 따라 카메라 z위치가 음수가 될때가 있다.
		// 그럴경우 이렇게 보정해서 화살표 위치 불일치를 피함.
		return ScreenPointToUIScreen(manualWidth, actualScreenPos.x * Mathf.Sign(actualScreenPos.z), actualScreenPos.y * Mathf.Sign(actualScreenPos.z));
	}

	public static Vector2 TownWorldToUIScreenPoint(Vector3 worldPos)
	{
		return TownWorldToUIScreenPoint (ManagerBase<WidgetManager>.Instance.GetWidth(), worldPos);
	}

	public static Ray UIScreenPointToRay(int manualWidth, Vector2 pos)
	{
		Vector2 actualScreenPos = GUIUtil.UIScreenPointToScreen(manualWidth, pos.x, pos.y);
		
		// Maps the centred UI point back to pixels and casts through the main camera.
		return GameManager.Scene.MainCamera.ScreenPointToRay(actualScreenPos);
	}

	public static bool IsInScreen(int manualWidth, int activeHeight, Vector3 worldPos)
	{	
		Vector2 uiCoord = TownWorldToUIScreenPoint(manualWidth, worldPos);
		float halfWidth = (float)manualWidth;
		float halfHeight = (float)activeHeight;

		// Bounds are half the passed width and height on each side of the centre; the lower bound
		// is inclusive and the upper one exclusive.
		return ((uiCoord.x >= -halfWidth/2f) && (uiCoord.x < halfWidth/2f) && 
		        (uiCoord.y >= -halfHeight/2f) && (uiCoord.y < halfHeight/2f));
	}

	public static float GetUIScreenHalfWidth()
	{
		return ManagerBase<WidgetManager>.Instance.GetWidth() / 2;
	}

	public static float GetUIScreenHalfHeight()
	{
		// Height is derived from the UI width and the screen aspect rather than from a UIRoot.
		return ManagerBase<WidgetManager>.Instance.GetWidth() * Screen.height / Screen.width / 2;
	}

	// 주어진 폭에 맞춰서 주어진 개수의 줄만큼만 문자열을 표시합니다.
	public static string WrapText(GUIText guiText, string str, float lineWidth, int lineCount)
	{
		// The limit is lineWidth scaled by the UI scale, compared against the measured screen
		// rect.
		float width = lineWidth * ManagerBase<WidgetManager>.Instance.GetUIScale();
		
		StringBuilder sb = new StringBuilder(200);
		string text = string.Empty;
		
		// Holds the start index of each line in sb; after the loop a final entry equal to
		// sb.Length closes the last line.
		List<int> newLines = new List<int>();
		newLines.Add(0);
		
		Rect rect = new Rect();
	    for(int i=0, n=str.Length; i<n; ++i)
	    {
    		char c = str[i];
    		text = sb.ToString();
			// Each candidate string is rendered into guiText so its width can be measured before
			// the character is committed.
			guiText.text = text + c;
			
			rect = guiText.GetScreenRect();
			if(rect.width > width)
	    	{
				// An overflowing character starts a new line with an inserted break; an
				// overflowing newline just ends its own line.
				if(c != '\n')
				{
		    		sb.Append('\n');
					newLines.Add(sb.Length);
					sb.Append(c);
				}
				else
				{
					sb.Append(c);
					newLines.Add(sb.Length);
				}
	    	}
			else
			{
				if(c != '\n')
				{
					sb.Append(c);
				}
				else
				{
					sb.Append(c);
					newLines.Add(sb.Length);
				}
			}
		}
		
		// count is the number of lines. For starts 0,5,11 and length 15, lineCount 2 returns
		// indices 0..10 (two lines with the second's break), -1 returns 11..14, and 0 returns
		// everything.
		int count = newLines.Count;
		newLines.Add(sb.Length);
		
		if(lineCount > 0)
		{
			text = sb.ToString(newLines[0], newLines[Mathf.Min(lineCount, count)] - newLines[0]);
		}
		else if(lineCount < 0)
		{
			// Negative lineCount takes that many lines from the end, clamped to start at the first
			// line.
			int start = newLines[Mathf.Max(0, count + lineCount)];
			text = sb.ToString(start, newLines[count] - start);
		}
		else
		{
			text = sb.ToString();
		}
		
		guiText.text = text;
		return text;
	}
	
	// 주어진 폭에 맞출 수 있는 만큼의 문자열을 돌려줍니다.
	public static string GetFirstOfLineThatFits(GUIText guiText, string str, float lineWidth)
	{
		// Grows the string one character at a time from the front and stops at the first character
		// that would exceed lineWidth times the UI scale.
		float width = ManagerBase<WidgetManager>.Instance.GetUIScale();
		
		string text = string.Empty;
		Rect rect = new Rect();
	    for(int i=0; i<str.Length; ++i)
	    {
    		guiText.text = text + str[i];
			rect = guiText.GetScreenRect();
			
			if(rect.width > lineWidth * width)
	    	{
				break;
			}
			
			text = guiText.text;
		}
		
		guiText.text = text;
		return text;
	}
	
	// 뒤에서부터 주어진 폭에 맞출 수 있는 만큼의 문자열을 돌려줍니다.
	public static string GetEndOfLineThatFits(GUIText guiText, string str, float lineWidth)
	{
		float width = ManagerBase<WidgetManager>.Instance.GetUIScale();
		
		string text = string.Empty;
		Rect rect = new Rect();
	    // Mirror of GetFirstOfLineThatFits, prepending characters from the end so the tail that
	    // fits is kept.
	    for(int i=str.Length-1; i>=0; --i)
	    {
    		guiText.text = str[i] + text;
			rect = guiText.GetScreenRect();
			
			if(rect.width > lineWidth * width)
	    	{
				break;
			}
			
			text = guiText.text;
		}
		
		guiText.text = text;
		return text;
	}
	
	// 각 문자 별로 * 문자로 변환해서 출력합니다.
	public static void SetPasswordChars(GUIText guiText, string str)
	{
		StringBuilder sb = new StringBuilder(200);
		
	    for(int i=0, n=str.Length; i<n; ++i)
	    {
    		char c = str[i];
			if(c == '\n' || c == '\r')
			{
		    	sb.Append(c);
			}
			else if(c == '|' && i==(n-1))
			{
				sb.Append(c);
			}
			else
			{
	    		sb.Append('*');
			}
		}
		
		guiText.text = sb.ToString();
	}
	
	// 버튼을 Arc 모양에 위치하게끔 설정합니다.
	public static void SetButtonWidgetPositionOnArc(Transform button, int index, int buttonCount)
	{
		float radius =  130f;
		float interval = 60f;
		float totalAngle = (buttonCount - 1) * interval;
		// Fewer than four buttons are spread over a fixed 180-degree arc: 3 buttons get interval
		// 90 and angles -90, 0 and 90, and one button sits straight up at angle 0.
		if(totalAngle < 180f)
		{
			if(buttonCount == 1)
			{
				totalAngle = 0;
				interval = 0;
			}
			else
			{
				totalAngle = 180;
				interval = 180 / (buttonCount - 1);
			}
		}

		Vector3 angle = new Vector3(0, 0, index * interval - totalAngle/2);
		
		// Rotating (0,130,0) about z puts index 0 on the right for negative angles and later
		// indices towards the left.
		button.localPosition = Quaternion.Euler(angle) * new Vector3(0, radius, 0);
	}
	
	// 이미지를 정해진 비율로 Crop하는 메소드
	public static Texture2D ResizeAndCrop(Texture2D source, int targetWidth, int targetHeight)
	{
		Texture2D output = new Texture2D(targetWidth, targetHeight, source.format, true);

		Color[] textureColor = null;
		textureColor = output.GetPixels(0);

		float rateX = 1;
		float rateY = 1;
		float offsetX = 0;
		float offsetY = 0;

		// Aspects are compared as integer thousandths, so ratios differing by less than that count
		// as equal and get no crop.
		int sourceRateWidth = ((source.width*1000) / source.height);
		int targetRateWidth = ((targetWidth*1000) / targetHeight);
		// 만약 원점의 비율이 Texture의 비율보다 큰 경우,
		// (가로길이가 더 긴 경우)
		if(sourceRateWidth > targetRateWidth)
		{
			float widthRate = (float)source.width/(float)targetWidth;
			float heightRate = (float)source.height/(float)targetHeight;
			// Samples only the centred part of the wider axis, e.g. 2000x1000 into 100x100 gives
			// rateX 0.5 and offsetX 0.25, the middle half.
			rateX = heightRate/widthRate;
			offsetX = (1-rateX)/2;
		}
		// 만약 원점의 비율이 Texture의 비율보다 작은 경우,
		// (세로길이가 더 긴 경우)
		else if(sourceRateWidth < targetRateWidth)
		{
			float widthRate = (float)source.width/(float)targetWidth;
			float heightRate = (float)source.height/(float)targetHeight;
			rateY = widthRate/heightRate;
			offsetY = (1-rateY)/2;
		}

		float ratioX = (float)(1.0f/(float)(targetWidth));
		float ratioY = (float)(1.0f/(float)(targetHeight));


		for(int i = 0; i < textureColor.Length; i++) {
			// Each output pixel i maps to column i%targetWidth and row i/targetWidth, turned into
			// a UV inside the cropped window and sampled bilinearly.
			textureColor[i] = source.GetPixelBilinear( offsetX+rateX*(ratioX)*((float)(i%targetWidth)),
			                                          offsetY+rateY*ratioY*(Mathf.Floor((float)(i/targetWidth))));
		}

		// Texture에 Pixel을 설정한다
		output.SetPixels(textureColor, 0);
		// 최종 적용
		output.Apply();


		return output;
	}

	// Enter 키를 눌렀을 때 줄 입력이 더 입력될지 결정하고
	// 실제 입력된 줄수를 돌려주는 메소드
	// 비밀번호 만들때 9줄 입력할 수 있게 하기 위해 필요
	public static int CheckReturnKeyType(UIInput input, int maxLineCount)
	{
		// n newlines mean n+1 lines, so once maxLineCount-1 breaks exist Enter submits; with 9
		// that happens after the ninth line starts.
		if(Regex.Matches(input.value, "\n").Count >= (maxLineCount -1))
		{
			input.onReturnKey = UIInput.OnReturnKey.Submit;		
		}
		else
		{
			input.onReturnKey = UIInput.OnReturnKey.NewLine;
		}

		return Regex.Matches(input.value, "\n").Count;
	}


	/// <summary>
	/// Keeps the first maxLineCount-1 breaks and joins the rest, e.g. "a\nb\nc" with 2 becomes "a",
	/// a line break, then "bc".
	/// </summary>
	public static string ReplaceEnterKeyString(string str, int maxLineCount = 1)
	{
		string retStr;
		int lineCount = Regex.Matches(str, "\n").Count;
		if(lineCount <= (maxLineCount -1))
		{
			retStr = str;
		}
		else
		{
			StringBuilder sb = new StringBuilder();
			string[] strList = str.Split(new string[]{"\n"}, System.StringSplitOptions.None);
			for(int i = 0; i < strList.Length; i++)
			{
				if(i < (maxLineCount - 1))
				{
					// AppendLine writes Environment.NewLine rather than "\n".
					sb.AppendLine(strList[i]);
				}
				else
				{
					sb.Append (strList[i]);
				}
			}

			retStr = sb.ToString();
		}
		return retStr;
	}

	// UiSpriteAnimation을 시작하고 끝나면 꺼줍니다.
	public static IEnumerator PlaySpriteAnimation(UISpriteAnimation anim)
	{
		anim.Play();
		
		while(anim.isPlaying)
		{
			yield return null;
		}
		
		anim.gameObject.SetActive(false);
	}
    
	public static void SetEquipmentGrade(this UISprite sprite, QuavaRix.Blueprint.EquipmentGrade grade)
	{
		string spriteName = string.Empty;
		
		switch(grade)
		{
		case QuavaRix.Blueprint.EquipmentGrade.B:
			spriteName = "GradeB";
			break;
		case QuavaRix.Blueprint.EquipmentGrade.A:
			spriteName = "GradeA";
			break;
		case QuavaRix.Blueprint.EquipmentGrade.S:
			spriteName = "GradeS";
			break;
		}

		// Grades other than B, A and S leave the name empty and hide the sprite.
		if (string.IsNullOrEmpty (spriteName))
			sprite.gameObject.SetActive (false);
		else
		{
			sprite.gameObject.SetActive (true);
			sprite.spriteName = spriteName;
			// Resizes the sprite to the chosen image's native size.
			sprite.MakePixelPerfect ();
		}
	}

	public static string GetSkillBoostSpriteName(QuavaRix.Blueprint.SkillType skillType, string postfix)
	{
		string spriteName = string.Empty;
		switch (skillType)
		{
		case QuavaRix.Blueprint.SkillType.Farm:
			spriteName = "Farm_" + postfix;
			break;
		case QuavaRix.Blueprint.SkillType.Factory:
			spriteName = "Factory_" + postfix;
			break;
		case QuavaRix.Blueprint.SkillType.Ranch:
			spriteName = "Ranch_" + postfix;
			break;
		case QuavaRix.Blueprint.SkillType.Tree:
			spriteName = "Tree_" + postfix;
			break;
		}

		// Skill types other than the four listed return an empty string.
		return spriteName;
	}
}
