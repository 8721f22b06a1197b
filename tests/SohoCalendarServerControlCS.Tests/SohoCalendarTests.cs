/*
 * Checks the calendar web control by rendering it to a string and searching the script and markup
 * it writes. The checks cover header buttons, opacity clamping, the template path, each display
 * mode, the date kept through load, culture-based first day, the validation value and design-mode
 * output. Each test builds a fresh control through NewCalendar, so the expected names cal_Obj and
 * cal_frame contain its ID "cal".
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Qualezo;
using Xunit;

namespace Qualezo.Tests
{
	/// <summary>
	/// The control as a page renders it.
	/// </summary>
	public class SohoCalendarTests
	{
		/// <summary>
		/// The template path is given without a trailing slash, so
		/// TemplatePathGainsSlashAndEmptyThrows can check that the getter adds one.
		/// </summary>
		private static SohoCalendar NewCalendar()
		{
			SohoCalendar calendar = new SohoCalendar();
			calendar.ID = "cal";
			calendar.TemplatePath = "calendar";
			return calendar;
		}//end function

		/// <summary>
		/// RenderControl writes into an in-memory writer, so no page request is needed, and a test
		/// can change properties and render the same control again.
		/// </summary>
		private static string Render(SohoCalendar calendar)
		{
			StringWriter writer = new StringWriter();
			calendar.RenderControl(new HtmlTextWriter(writer));
			return writer.ToString();
		}//end function

		[Fact]
		public void HeaderButtonsOnlyWithTheirShowNextPrev()
		{
			SohoCalendar calendar = NewCalendar();
			string html = Render(calendar);
			Assert.Contains("imgnextm\t:'img/next.gif',", html);
			Assert.Contains("imgprevy\t:'img/prev_year.gif',", html);
			Assert.Contains("headertype\t:'buttons'", html);
			// The default header type writes button images and no year range.
			Assert.DoesNotContain("yearrange", html);

			calendar.ShowNextPrevMonth = false;
			html = Render(calendar);
			Assert.DoesNotContain("imgnextm", html);
			Assert.DoesNotContain("imgprevm", html);
			Assert.Contains("imgnexty", html);

			calendar.HeaderType = CalendarHeaderType.comboboxes;
			// The year range appears in the output unquoted, as script, while the quoted header
			// type becomes 'comboboxes'.
			calendar.YearRange = "[2020,2030]";
			html = Render(calendar);
			Assert.Contains("yearrange\t:[2020,2030],", html);
			Assert.Contains("headertype\t:'comboboxes'", html);
			Assert.DoesNotContain("imgnexty", html);
		}//end function

		[Fact]
		public void OpacityClampedAndWrittenOnlyBelowHundred()
		{
			SohoCalendar calendar = NewCalendar();
			// A setting of 150 reads back as 100 and 0 reads back as 1, so the range kept is 1 to
			// 100, and at 100 no opacity is written.
			calendar.Opacity = 150;
			Assert.Equal(100, calendar.Opacity);
			Assert.DoesNotContain("opacity", Render(calendar));
			calendar.Opacity = 0;
			Assert.Equal(1, calendar.Opacity);
			// In IFrame mode the value appears twice: in the script settings and in the
			// "Opacity=1)" style text.
			calendar.DisplayType = CalendarDisplayType.IFrame;
			string html = Render(calendar);
			Assert.Contains("opacity\t:1,", html);
			Assert.Contains("Opacity=1)", html);
		}//end function

		[Fact]
		public void TemplatePathGainsSlashAndEmptyThrows()
		{
			SohoCalendar calendar = NewCalendar();
			Assert.Equal("calendar/", calendar.TemplatePath);
			// A trailing backslash already counts as an ending, so no slash is added.
			calendar.TemplatePath = "calendar\\";
			Assert.Equal("calendar\\", calendar.TemplatePath);
			// The setter accepts the empty path, and the ArgumentException only comes when
			// rendering.
			calendar.TemplatePath = "";
			Assert.Throws<ArgumentException>(() => Render(calendar));
		}//end function

		[Fact]
		public void EachDisplayTypeWritesItsCall()
		{
			SohoCalendar calendar = NewCalendar();
			calendar.SelectedDate = new DateTime(2026, 12, 25);
			string html = Render(calendar);
			Assert.Contains("var cal_Obj = new SohoCalendar({", html);
			// The expected value is written month/day/year.
			Assert.Contains("value=\"12/25/2026\"", html);
			Assert.Contains("onClick='cal_Obj.popup(\"cal\");'", html);

			calendar.DisplayType = CalendarDisplayType.Inline;
			html = Render(calendar);
			Assert.Contains("cal_Obj.inline_create(document,\"cal\");", html);
			Assert.DoesNotContain("popup", html);

			calendar.DisplayType = CalendarDisplayType.IFrame;
			html = Render(calendar);
			Assert.Contains("cal_Obj.innerpopup(\"cal\",\"cal_frame\");", html);
			Assert.Contains("<iframe id=\"cal_frame\"", html);
			Assert.Contains("src=\"calendar/sohocalendar.html\"", html);
		}//end function

		[Fact]
		public void FirstLoadKeepsTheDateThePageSet()
		{
			LoadedCalendar calendar = new LoadedCalendar();
			calendar.ID = "cal";
			calendar.TemplatePath = "calendar";
			// The date is set before Load, and the test checks that it still holds after Load.
			calendar.Page = new Page();
			calendar.SelectedDate = new DateTime(2021, 3, 4);
			calendar.Load();
			Assert.Equal(new DateTime(2021, 3, 4), calendar.SelectedDate);
		}//end function

		/// <summary>
		/// Runs the control's load as its page does.
		/// </summary>
		private class LoadedCalendar : SohoCalendar
		{
			public void Load()
			{
				// OnLoad is protected, so this subclass makes it callable from the test.
				OnLoad(EventArgs.Empty);
			}//end function
		}//end class

		[Fact]
		public void UnlicensedControlShowsTheLink()
		{
			Assert.Contains("<a href='http://Qualezo.com'", Render(NewCalendar()));
		}//end function

		[Fact]
		public void FirstDayOfWeekExplicitOrTheCultures()
		{
			// The culture is saved and then restored in finally, so later code on this thread
			// doesn't run under de-DE.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				SohoCalendar calendar = NewCalendar();
				// With no FirstDayOfWeek set, de-DE gives 1 for Monday, and setting Sunday gives
				// 0.
				Assert.Contains("firstday\t:1,", Render(calendar));
				calendar.FirstDayOfWeek = System.Web.UI.WebControls.FirstDayOfWeek.Sunday;
				Assert.Contains("firstday\t:0,", Render(calendar));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}//end function

		[Fact]
		public void ValidatorsReadTheIsoDate()
		{
			SohoCalendar calendar = NewCalendar();
			calendar.SelectedDate = new DateTime(2026, 3, 4);
			// GetValidationProperty returns the property named in the control's ValidationProperty
			// attribute, and its value is the date as yyyy-MM-dd text.
			PropertyDescriptor property = BaseValidator.GetValidationProperty(calendar);
			Assert.Equal("2026-03-04", property.GetValue(calendar));
		}//end function

		[Fact]
		public void DesignerSiteRendersPlainTextBox()
		{
			SohoCalendar calendar = NewCalendar();
			// This site reports DesignMode true, so the control renders only a plain input with no
			// client script.
			calendar.Site = new DesignSite();
			string html = Render(calendar);
			Assert.StartsWith("<input", html);
			Assert.DoesNotContain("SohoCalendar", html);
		}//end function

		private class DesignSite : ISite
		{
			public IComponent Component { get { return null; } }
			public IContainer Container { get { return null; } }
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			public object GetService(Type serviceType) { return null; }
		}//end class
	}//end class
}//end namespace
