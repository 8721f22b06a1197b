/*
 * Turns a SohoCalendar into HTML and script at render time. CustomRender opens a span that takes
 * over the control's inline style and adds a link when the license check failed. It then hands off
 * to BuildInnerContent, which writes the script definition from BuildDefinition, the text box
 * itself, and a trigger chosen by DisplayType. The buttons and scripts written after the
 * definition call an object named ClientID plus "_Obj", so the definition must come first in the
 * output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Globalization;

namespace Qualezo
{
	/// <summary>
	/// Summary description for Renderer.
	/// </summary>
	internal class Renderer
	{
		public Renderer(){}

		public static void CustomRender(HtmlTextWriter output, SohoCalendar calendar)
		{
			//begin main span tag
			output.WriteBeginTag("span");
			output.WriteAttribute("ID", calendar.ClientID + "_Container");						
			output.Write(" style=\"");
			foreach(string key in calendar.Style.Keys)
			{
				output.WriteStyleAttribute(key,calendar.Style[key]);
			}
			output.Write("\"");
			// The styles now sit on the span; clearing them stops TextBoxRender from writing them
			// again on the input, and leaves the control's Style empty afterward.
			calendar.Style.Clear();
			output.Write(">");
		
			if(!calendar.IsValidLicense)
			{
				output.WriteLine("<div><a href='http://Qualezo.com' style='FONT-SIZE: 8pt; COLOR: #aaaaaa'>Qualezo.com</a></div>");
			}
			BuildInnerContent(output,calendar);

			output.WriteEndTag("span");					

		}//end function

		private static void BuildInnerContent(HtmlTextWriter output, SohoCalendar calendar)
		{			
			//one SohoCalendar object for all		
			output.WriteLine(BuildDefinition(calendar));
			// The text box shows SelectedDate in DateFormat with the invariant culture, the same
			// format and culture the postback handler parses with, so a date like 03/15/2004
			// round-trips under the default MM/dd/yyyy.
			calendar.Text = calendar.SelectedDate.ToString(calendar.DateFormat,CultureInfo.InvariantCulture);
			calendar.TextBoxRender(output);
			output.WriteLine();
			// A DisplayType outside the three cases writes only the text box.
			switch(calendar.DisplayType)
			{
				case CalendarDisplayType.PopUp:
					output.WriteLine("<input type='button' onClick='{0}_Obj.popup(\"{0}\");' value='...'/>",calendar.ClientID);
					break;

				case CalendarDisplayType.Inline:
					output.WriteLine("<br>");
					output.WriteLine("<script> {0}_Obj.inline_create(document,\"{0}\");</script>",calendar.ClientID);
					break;
				case CalendarDisplayType.IFrame:
					output.WriteLine("<input type='button' onClick='{0}_Obj.innerpopup(\"{0}\",\"{0}_frame\");' value='...'/><br>",calendar.ClientID);
					output.WriteLine("<script> ");
					output.WriteLine("\tif(ua.oldOpera)\t\tdocument.write('<br><div id=\"calendar_div\">');",calendar.ClientID);			//hack for old opera. iframe does not watch of applications borders.
					output.WriteLine("\tdocument.write('<iframe id=\"{0}_frame\" name=\"{0}_frame\"');",calendar.ClientID);
					output.Write("\tdocument.write(' frameborder=\"0\"');\t\t\t\t\t");
					// The Opacity setter clamps values to 1 through 100, so the filter value stays
					// in that range.
					output.WriteLine("\tdocument.write(' scrolling=\"no\" style=\"filter:Alpha(Opacity={0}); visibility:hidden;\"'); ",calendar.Opacity.ToString());
					output.WriteLine("\tif(ua.oldOpera)\t\t\t\t\t\t\t\t\t\t\t");
					output.WriteLine("\t\tdocument.write(' src=\"{0}sohocalendar.html\"');\t",calendar.TemplatePath);
					output.WriteLine("\tdocument.write('> </iframe>');\t\t\t\t\t\t\t");
					output.WriteLine("\tif(ua.oldOpera)\t\tdocument.write('</div>');\t\t\t");
					output.WriteLine("</script>");
					break;
			}
		}//end function

		public static string BuildDefinition(SohoCalendar calendar)
		{		
			if(calendar.TemplatePath==string.Empty)
				throw new ArgumentException("TemplatePath can not be ampty. ",calendar.ID);

			// The template is a composite format string: placeholders {0} to {25} get the values
			// below, and any literal brace in it must be doubled or string.Format throws
			// FormatException.
			string output = ResourceHelper.GetString("Qualezo.OutputTemplate.html");
			// Entries 14 to 18, 22 and 23 are either a complete "key:value," fragment or an empty
			// string, so the template only receives the ones that apply. An image entry needs a
			// non-empty URL, its Show flag and the buttons header. With comboboxes all image
			// entries drop out and YearRange is passed verbatim, e.g. "yearrange\t:[1985,2005],".
			// Opacity 80 gives "opacity\t:80,", while 100 gives nothing.
			output = string.Format(
				output,
				calendar.ClientID,							//0																		
				(int)calendar.GetFirstDayOfWeek(),			//1
				calendar.DateFormat,						//2
				calendar.TableWidth,						//3
				calendar.WindowWidth,						//4
				calendar.WindowHeight,						//5																			
				calendar.TableBorderWidth,					//6
				System.Drawing.ColorTranslator.ToHtml(calendar.BorderColor),//7
				calendar.DayNameCssClass,					//8
				calendar.CurrentDayCssClass,				//9
				calendar.WorkDayCssClass,					//10
				calendar.WeekendDayCssClass,				//11
				calendar.WorkDayOtherMonthCssClass,			//12
				calendar.WeekendDayOtherMonthCssClass,		//13				

				(calendar.NextMonthImg!=string.Empty && calendar.ShowNextPrevMonth && calendar.HeaderType==CalendarHeaderType.buttons)
					?string.Format("imgnextm\t:'{0}',",calendar.NextMonthImg)
					:"" ,									//14
				(calendar.PrevMonthImg!=string.Empty && calendar.ShowNextPrevMonth && calendar.HeaderType==CalendarHeaderType.buttons)
					?string.Format("imgprevm\t:'{0}',",calendar.PrevMonthImg)
					:"" ,									//15
				(calendar.NextYearImg!=string.Empty &&  calendar.ShowNextPrevYear && calendar.HeaderType==CalendarHeaderType.buttons)
				?string.Format("imgnexty\t:'{0}',",calendar.NextYearImg):"" ,//16
				(calendar.PrevYearImg!=string.Empty &&  calendar.ShowNextPrevYear && calendar.HeaderType==CalendarHeaderType.buttons)
				?string.Format("imgprevy\t:'{0}',",calendar.PrevYearImg):"" ,//17
				(calendar.HeaderType==CalendarHeaderType.comboboxes)?
				string.Format("yearrange\t:{0},",calendar.YearRange):"",//18
				calendar.HeaderCssClass,					//19
				Enum.GetName(typeof(CalendarHeaderType),calendar.HeaderType),//20
				calendar.TemplatePath,						//21
				calendar.ShowTime?"showtime\t:true,":"" ,	//22
				(calendar.Opacity<100)?string.Format("opacity\t:{0},",calendar.Opacity.ToString()):"",//23
				calendar.MonthNames,						//24
				calendar.DayNames							//25
				);						
			return output;
		}//end function
	}//end class
}//end namespace
