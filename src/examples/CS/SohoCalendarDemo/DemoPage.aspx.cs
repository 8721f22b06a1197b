/*
 * Hosts two SohoCalendar controls, each with its own list box. OnInit attaches the handlers.
 * Whenever a calendar's selection changes, a line is added to that calendar's list box with the
 * new date, formatted with the calendar's own DateFormat.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Qualezo.Samples {
	/// <summary>
	/// Demo page for SohoCalendar control.
	/// </summary>
	public class WebForm1 : System.Web.UI.Page {
		protected System.Web.UI.WebControls.Button Button1;
		protected SohoCalendar SohoCalendar2;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ListBox ListBox1;
		protected System.Web.UI.WebControls.ListBox ListBox2;
		protected SohoCalendar SohoCalendar1;

		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are attached during Init, so they are already in place before the page raises
		/// Load and the selection-changed events for a request.
		/// </summary>
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {    
			this.SohoCalendar2.SelectionChanged += 
				new System.EventHandler(this.SohoCalendar2_SelectionChangedEvent);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.SohoCalendar1.SelectionChanged += 
				new System.EventHandler(this.SohoCalendar1_SelectionChangedEvent);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region Page Load
		private void Page_Load(object sender, System.EventArgs e) {
		}
		#endregion

		#region Test Buttons
		private void Button1_Click(object sender, System.EventArgs e) {
		}
		#endregion

		#region Event Handlers
		private void SohoCalendar1_SelectionChangedEvent(object sender, System.EventArgs e) {
			// Only SohoCalendar events are wired to this handler, so the cast holds; any other
			// sender would throw InvalidCastException.
			SohoCalendar send = (SohoCalendar)sender;
			// InvariantCulture keeps the date text the same whatever culture the server or request
			// uses.
			ListBox1.Items.Add( "SelectionChanged. New date is: " + send.SelectedDate.ToString(send.DateFormat, System.Globalization.CultureInfo.InvariantCulture) );
		}

		/// <summary>
		/// Same as the handler above, but it writes to ListBox2 for SohoCalendar2.
		/// </summary>
		private void SohoCalendar2_SelectionChangedEvent(object sender, System.EventArgs e) {
			SohoCalendar send = (SohoCalendar)sender;
			ListBox2.Items.Add( "SelectionChanged. New date is: " + send.SelectedDate.ToString(send.DateFormat, System.Globalization.CultureInfo.InvariantCulture) );
		}
		#endregion
	}
}
