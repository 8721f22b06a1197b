using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Threading;
using ControlLicensing;

namespace Qualezo
{
	/// <summary>
	/// Two button or two comboboxes "month+year" under header.
	/// </summary>
	public enum CalendarHeaderType
	{
		/// <summary>
		/// Numbering starts at 1, so a default-initialised value of 0 matches neither member.
		/// </summary>
		buttons=1,
		comboboxes=2
	}


	/// <summary>
	/// Summary description for Calendar.
	/// </summary>
	[
	ToolboxData("<{0}:SohoCalendar runat=server></{0}:SohoCalendar>"),
	ValidationProperty("ValidationTarget"),
	LicenseProvider(typeof(ControlLicensing.EncryptedLicenseProvider))
	]
	public class SohoCalendar : TextBox 
	{
		#region Fields		
		/// <summary>
		/// Filled once by the constructor; a licence that changes later is not seen by this
		/// instance.
		/// </summary>
		internal bool IsValidLicense = false;

		//default values for next/prev year/month
		private FirstDayOfWeek _firstDayOfWeek = FirstDayOfWeek.Default;
		private string _dateFormat = "MM/dd/yyyy";
		private int _TableWidth = 250;
		private int _WindowWidth = 300;
		private int _WindowHeight = 170;
		private int _TableBorderWidth = 0;
		private string _DayNameCssClass = "clsDayName";
		private string _CurrentDayCssClass = "clsCurrentDay";
		private string _WorkDayCssClass = "clsWorkDay";
		private string _WeekendDayCssClass = "clsWeekEnd";
		private string _WorkDayOtherMonthCssClass = "clsWorkDayOtherMonth";
		private string _WeekendDayOtherMonthCssClass = "clsWeekEndOtherMonth";
		private CalendarHeaderType _HeaderType = CalendarHeaderType.buttons;
		private string _HeaderCssClass = "clsDayName";
		private bool _ShowNextPrevMonth = true;
		private string _NextMonthImg = "img/next.gif";
		private string _PrevMonthImg = "img/prev.gif";		
		private bool _ShowNextPrevYear = true;		
		private string _NextYearImg = "img/next_year.gif";
		private string _PrevYearImg = "img/prev_year.gif";
		/// <summary>
		/// Captured when the control is built, time of day included; the default format writes only
		/// the date into the text box.
		/// </summary>
		DateTime _selectedDate = DateTime.Now;
		
		//path to template files
		private string _TemplatePath = string.Empty;

		//names of months and days constant, related to culture
		private string _MonthNames = @"'January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September', 'October', 'November', 'December'";
		/// <summary>
		/// Sunday comes first here, matching DayOfWeek numbering, where Sunday is 0.
		/// </summary>
		private string _DayNames = @"'Su', 'Mo', 'Tu', 'We', 'Th', 'Fr', 'Sa'";

		private bool _ShowTime = false;
		
		/// <summary>
		/// The tests show this written unquoted into the script ("yearrange\t:[2020,2030],"), so it
		/// must stay a valid array literal.
		/// </summary>
		private string _YearRange = "[1985,2005]";
		
		//popup, inline etc 
		private CalendarDisplayType _DisplayType = CalendarDisplayType.PopUp;
		/// <summary>
		/// Kept within 1..100 by the Opacity setter; the field itself is never written anywhere
		/// else.
		/// </summary>
		private int _Opacity = 100;
	
		#endregion Fields
			
					
		#region Constructors
		
		public SohoCalendar()
		{
			// LicenseManager.IsValid returns false instead of throwing, so an unlicensed control
			// still builds and renders.
			IsValidLicense = LicenseManager.IsValid(this.GetType());
		}
		#endregion Constructors


		#region Event handling
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);			        
		}
		protected override void OnLoad(EventArgs e)
		{
			// The key is per page, so several calendars on one page emit the script tag once, and
			// the first control's TemplatePath wins.
			if (!this.Page.IsClientScriptBlockRegistered("SohoCalendarScriptLink"))
			{
				this.Page.RegisterClientScriptBlock("SohoCalendarScriptLink",
					string.Format("<script language='javascript' src='{0}sohocalendar.js'></script>", TemplatePath));
			}
			// Only the inline display links the stylesheet here; popup and iframe modes add none
			// from this method.
			if(this.DisplayType == CalendarDisplayType.Inline &&
				!this.Page.IsClientScriptBlockRegistered("SohoCalendarCSS"))
			{
				this.Page.RegisterClientScriptBlock("SohoCalendarCSS",
					string.Format("<link href='{0}sohocalendar.css' rel='stylesheet' type='text/css'/>", TemplatePath));				
			}

			// Page Load handlers run before HandlePostBack, so during them SelectedDate still
			// holds the previous value.
			base.OnLoad(e);        
			if(this.Page.IsPostBack)
			{
				HandlePostBack();
				// Skips the re-save below, which would otherwise overwrite the old value stored in
				// view state with the date just parsed.
				return;
			}
			// Going through the setter stores the rendered text in view state, so the next
			// postback can tell whether the user changed it.
			this.SelectedDate=_selectedDate;	//keep the date the page set, record it as rendered
		}
		#endregion
		#region Handling PostBack (RaisePostDataChangedEvent)
		/// <summary>
		/// Performs SelectionChanged event processing.
		/// </summary>
		private void HandlePostBack()
		{						
			bool valueChanged = false;
			// Without view state there is nothing to compare against, so every postback counts as
			// a change.
			if(this.EnableViewState)
			{
				// The stored text was formatted with DateFormat and the invariant culture, so a
				// DateFormat change between requests makes this compare unequal.
				if(this.Text != (string)ViewState[this.ID+"oldValue"])
				{
					valueChanged = true;
				}
			}
			else
			{
				valueChanged = true;
			}
            
			DateTime tmpTime ;
            // Text that does not parse leaves SelectedDate unchanged, yet the event below still
            // fires if the text differs.
            if (DateTime.TryParseExact(Text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpTime))
				SelectedDate = tmpTime;

			// Raised after SelectedDate is updated, so handlers read the new date.
			if (valueChanged && SelectionChanged!=null)
				SelectionChanged(this,EventArgs.Empty);
		}
		/// <summary>
		/// Raised when the user changes the date in the field.
		/// </summary>
		public event EventHandler SelectionChanged;
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter output)
		{
			// A site in design mode gets the plain text box, so the designer never runs the
			// calendar script.
			if(this.Site!=null && this.Site.DesignMode)
			{
			//during design time we display regular text box
			base.Render(output);
			return;
			}//end if
			Renderer.CustomRender(output,this);
		}
		/// <summary>
		/// Use for textbox render from within of custom render.
		/// </summary>
		/// <param name="output"></param>
		internal void TextBoxRender(HtmlTextWriter output){
			// Lets the custom renderer write the underlying input element inside its own markup.
			base.Render(output);
		}
		#endregion

		#region Calendar properties

		#region Basic properties
		/// <summary>
		/// Which day of the week is displayed first.
		/// </summary>      
		[
		Bindable(true),
		
		Category("Appearance"),
		Description("Which day of the week is displayed first."),
		DefaultValue("Default")
		]
		public FirstDayOfWeek FirstDayOfWeek
		{
			get
			{
				return _firstDayOfWeek;
			}
			set
			{
				_firstDayOfWeek = value;
			}
		}

		public DayOfWeek GetFirstDayOfWeek()
		{
			// Default is left to the current thread culture, e.g. de-DE gives Monday.
			if(_firstDayOfWeek==FirstDayOfWeek.Default)
			{
				return Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			}
			// The cast holds because Sunday..Saturday share the values 0..6 in both enums; Default
			// is the only extra member.
			return (DayOfWeek)_firstDayOfWeek;

		}

		/// <summary>
		/// Format for date displayed in the text box.
		/// string. Default=MM/dd/yyyy
		/// </summary>
		[
		Category("Appearance"),
		Description("Format for date displayed in the text box."),
		EditorBrowsable(EditorBrowsableState.Always), 
		DefaultValue("MM/dd/yyyy")
		]
		public string DateFormat
		{
			get
			{
				return _dateFormat;
			}
			set
			{
				// The same format is used to parse posted text and to store the old value, so it
				// must round-trip a date.
				_dateFormat = value;
			}
		}


		
		#endregion Basic properties

		#region layout

		/// <summary>
		/// Calendar width in px.
		/// int. Default=250
		/// </summary>
		[
		Bindable(true),
		Category("Layout"),
		Description("Width of the calendar table"),		
		DefaultValue("250")
		]
		public int TableWidth
		{
			get				
			{
				return _TableWidth;
			}
			set
			{										
				_TableWidth = value;
			}
		}

		/// <summary>
		/// Calendar popup window width in px.
		/// int. Default=300
		/// </summary>
		[
		Bindable(true),
		Category("Layout"),
		Description("Width of the calendar window"),		
		DefaultValue("300")
		]
		public int WindowWidth
		{
			get
			{
				return _WindowWidth;
			}
			set
			{
				_WindowWidth = value;
			}
		}


		/// <summary>
		/// Calendar popup window height in px.
		/// int. Default=170
		/// </summary>
		[
		Bindable(true),
		Category("Layout"),
		Description("Height of the calendar window"),		
		DefaultValue("170")
		]
		public int WindowHeight
		{
			get
			{
				return _WindowHeight;
			}
			set
			{
				_WindowHeight = value;
			}
		}
		#endregion layout

		#region style
		/// <summary>
		/// Our custom table border width.
		/// int. Default=0
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		Description("Border of the table"),		
		DefaultValue("0")
		]
		public int TableBorderWidth
		{
			get
			{
				return _TableBorderWidth;
			}
			set
			{
				_TableBorderWidth = value;
			}
		}


		/// <summary>
		/// CSS class of week day names.
		/// string. Default='clsDayName'
		/// </summary>
		[
		Bindable(true),
		Category("Style"),
		Description("CSS class for week day names"),		
		DefaultValue("clsDayName")
		]
		public string DayNameCssClass
		{
			get
			{
				return _DayNameCssClass;
			}
			set
			{											
				_DayNameCssClass=value;
			}
		}//end prop

		/// <summary>
		/// CSS class for current day.
		/// string. Default='clsCurrentDay'
		/// </summary>
		[
		Bindable(true),
		Category("Style"),
		Description("CSS class for current day"),		
		DefaultValue("clsCurrentDay")
		]
		public string CurrentDayCssClass
		{
			get
			{
				return _CurrentDayCssClass;
			}
			set
			{											
				_CurrentDayCssClass=value;
			}
		}//end prop


		/// <summary>
		/// CSS class of work days this month.
		/// string. Default='clsWorkDay'
		/// </summary>
		[
		Bindable(true),
		Category("Style"),
		Description("CSS class for work days (this month)"),		
		DefaultValue("clsWorkDay")
		]
		public string WorkDayCssClass
		{
			get
			{
				return _WorkDayCssClass;
			}
			set
			{											
				_WorkDayCssClass=value;
			}
		}//end prop

		/// <summary>
		/// CSS class of weekend days this month.
		/// string. Default='clsWeekEnd'
		/// </summary>
		
		[
		Bindable(true),
		Category("Style"),
		Description("CSS class for weekend days (this month)"),		
		DefaultValue("clsWeekEnd")
		]
		public string WeekendDayCssClass
		{
			get
			{
				return _WeekendDayCssClass;
			}
			set
			{											
				_WeekendDayCssClass=value;
			}
		}//end prop

		/// <summary>
		/// CSS class of work days other months.
		/// string. Default='clsWorkDayOtherMonth'
		/// </summary>
		[
		Bindable(true),
		Category("Style"),
		Description("CSS class for work days (other month)"),		
		DefaultValue("clsWorkDayOtherMonth")
		]
		public string WorkDayOtherMonthCssClass
		{
			get
			{
				return _WorkDayOtherMonthCssClass;
			}
			set
			{											
				_WorkDayOtherMonthCssClass=value;
			}
		}//end prop

		/// <summary>
		/// CSS class of weekend days other months.
		/// string. Default='clsWeekEndOtherMonth'
		/// </summary>
		[
		Bindable(true),
		Category("Style"),
		Description("CSS class for weekend days (other month)"),		
		DefaultValue("clsWeekEndOtherMonth")
		]
		public string WeekendDayOtherMonthCssClass
		{
			get
			{
				return _WeekendDayOtherMonthCssClass;
			}
			set
			{											
				_WeekendDayOtherMonthCssClass=value;
			}
		}//end prop


		/// <summary>
		///  Type of the header may be: 'buttons' or 'comboboxes' .
		/// string. Default='buttons'
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		Description("Type of the header may be: 'buttons' or 'comboboxes'"),		
		DefaultValue("buttons")
		]
		public CalendarHeaderType HeaderType
		{
			get
			{
				return _HeaderType;
			}
			set
			{											
				_HeaderType=value;
			}
		}//end prop

		/// <summary>
		/// Calendar header css class.
		/// string. Default='clsDayName'
		/// </summary>
		[
		Bindable(true),
		Category("Style"),
		Description("CSS class for header"),		
		DefaultValue("clsDayName")
		]
		public string HeaderCssClass
		{
			get
			{
				return _HeaderCssClass;
			}
			set
			{											
				_HeaderCssClass=value;
			}
		}//end prop

		/// <summary>
		/// Show next/previous month buttons.
		/// bool. Default=true
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),		
		DefaultValue("true")
		]
		public bool ShowNextPrevMonth
		{
			get
			{
				return _ShowNextPrevMonth;
			}
			set
			{											
				_ShowNextPrevMonth=value;
			}
		}//end prop


		/// <summary>
		/// Image url for next month button.
		/// string. Default="img/next.gif"
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		Description("Image for next month button"),
		Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)),
		DefaultValue("img/next.gif")
		]
		public string NextMonthImg
		{
			get
			{
				return _NextMonthImg;
			}
			set
			{											
				_NextMonthImg=value;
			}
		}//end prop

		/// <summary>
		/// Image url for prev month button.
		/// string. Default="img/prev.gif"
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		Description("Image for previous month button"),
		Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)),
		DefaultValue("img/prev.gif")
		]
		public string PrevMonthImg
		{
			get
			{
				return _PrevMonthImg;
			}
			set
			{											
				_PrevMonthImg=value;
			}
		}//end prop

		/// <summary>
		/// Show next/previous year buttons.
		/// bool. Default=true
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),		
		DefaultValue("true")
		]
		public bool ShowNextPrevYear
		{
			get
			{
				return _ShowNextPrevYear;
			}
			set
			{											
				_ShowNextPrevYear=value;
			}
		}//end prop


		/// <summary>
		/// Image url for next year button.
		/// string. Default="img/next_year.gif"
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		Description("Image for next year button"),
		Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)),
		DefaultValue("img/next_year.gif")
		]
		public string NextYearImg
		{
			get
			{
				return _NextYearImg;
			}
			set
			{											
				_NextYearImg=value;
			}
		}//end prop

		/// <summary>
		/// Image url for prev year button.
		/// string. Default="img/prev_year.gif"
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		Description("Image for previous year button."),
		Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)),
		DefaultValue("img/prev_year.gif")
		]
		public string PrevYearImg
		{
			get
			{
				return _PrevYearImg;
			}
			set
			{											
				_PrevYearImg=value;
			}
		}//end prop
		/// <summary>
		/// Calendar date.
		/// Type = DateTime
		/// </summary>
		
		[
		
		Bindable(true),
		Description("Calendar date value"),
		Editor(typeof(System.ComponentModel.Design.DateTimeEditor), typeof(UITypeEditor))
		]
		public DateTime SelectedDate
		{
			get
			{
				return _selectedDate;
			}
			set
			{										
				// The field is set even when view state is off; only the change-detection record
				// is skipped.
				_selectedDate=value;
				// The key is built from ID, so the comparison in HandlePostBack uses the same key
				// as long as ID does not change.
				if(this.EnableViewState)
					ViewState[this.ID+"oldValue"]=_selectedDate.ToString(DateFormat,CultureInfo.InvariantCulture);
			}
		}
		/// <summary>
		/// Property used to specify the control to validate (client-side)
		/// </summary>
		[Browsable(false)]
		public string ValidationTarget
		{
			get
			{
				// Fixed ISO order whatever DateFormat is, so validators compare the same text for
				// every display format.
				return this._selectedDate.ToString("yyyy-MM-dd");
			}			
		}

		/// <summary>
		/// Path to the calendar template directory (with images, css so on).
		/// string. Default='string.Empty'
		/// </summary>

		[
		Bindable(true),
		Description("Path to the calendar template directory (with images, css so on)"),		
		DefaultValue("")
		]
		public string TemplatePath
		{
			get
			{
				return _TemplatePath;
			}
			set
			{											
				_TemplatePath=value;

				// Null or empty is kept as is; no slash is added to it.
				if(_TemplatePath==null || _TemplatePath.Length==0)
					return;
				string lastChar = _TemplatePath.Substring(_TemplatePath.Length-1,1);
				// Either slash counts as an ending: "calendar" becomes "calendar/", "calendar\\"
				// stays unchanged.
				if(lastChar!="/" && lastChar != "\\")
					_TemplatePath+="/";
			}
		}//end prop

		/// <summary>
		/// Month names. Sohould start from january and end by december. Separated by comma and enclosed in
		/// single quotes.
		/// string. Default=''January', 'February', ..."
		/// </summary>
		[
		
		Bindable(true),
		Category("Appearance"),
		Description(""),		
		DefaultValue(@"'January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September', 'October', 'November', 'December'")
		]
		public string MonthNames
		{
			get
			{
				return _MonthNames;
			}
			set
			{											
				_MonthNames=value;
			}
		}//end prop

		/// <summary>
		/// Day short names. Sohould start from from sunday and end by saturday. Separated by comma and enclosed in
		/// single quotes.
		/// string. Default='"'Su', 'Mo', 'Tu', 'We', 'Th', 'Fr', 'Sa'"'
		/// </summary>
		[		
		Bindable(true),
		Category("Appearance"),
		Description("Short day names"),		
		DefaultValue(@"'Su', 'Mo', 'Tu', 'We', 'Th', 'Fr', 'Sa'")
		]
		public string DayNames
		{
			get
			{
				return _DayNames;
			}
			set
			{											
				_DayNames=value;
			}
		}//end prop

		/// <summary>
		/// Show time in text box.
		/// bool. Default=false
		/// </summary>
		[	

		Bindable(true),
		Category("Appearance"),
		Description(""),		
		DefaultValue("false")
		]
		public bool ShowTime
		{
			get
			{
				return _ShowTime;
			}
			set
			{											
				_ShowTime=value;
			}
		}//end prop

		/// <summary>
		/// Sets the year range, used only if HeaderType='comboboxes'.
		/// string. Default="[1985,2005]"
		/// </summary>
		[
		
		Bindable(true),
		Category("Appearance"),
		Description("Year range for HeaderType='comboboxes'"),		
		DefaultValue("[1985,2005]")
		]
		public string YearRange
		{
			get
			{
				return _YearRange;
			}
			set
			{											
				_YearRange=value;
			}
		}//end prop

		/// <summary>
		/// Type of display: popup, inline, iframe.
		/// Type = CalendarDisplayType
		/// </summary>
		[
		
		Bindable(true),
		Category("Appearance"),
		Description("DisplayType can be: PopUp, Inline, IFrame"),		
		DefaultValue("PopUp")
		]
		public CalendarDisplayType DisplayType
		{
			get
			{
				return _DisplayType;
			}
			set
			{											
				_DisplayType=value;
			}
		}//end prop

		/// <summary>
		/// Calendar opacity.
		/// int. Default=100
		/// </summary>
		[
		
		Bindable(true),
		Category("Appearance"),
		Description("Calendar opacity"),		
		DefaultValue("100")
		]				
		public int Opacity
		{
			get
			{
				return _Opacity;
			}
			set
			{								
				// Clamped rather than rejected: 150 becomes 100, 0 or below becomes 1.
				if(value>100 )
				{
					_Opacity=100;					
					return;
				}
				if(value<1)
				{
					_Opacity=1; 
					return;
				}
				_Opacity=value;
			}
		}//end prop

		#endregion

		#endregion Calendar properties

	}//end class
}//end namespace
