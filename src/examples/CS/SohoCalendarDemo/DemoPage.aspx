<%@ Page Language="C#" AutoEventWireup="false" Inherits="Qualezo.Samples.WebForm1" %>
<%@ Register TagPrefix="soho" Namespace="Qualezo" Assembly="SohoCalendarServerControlCS" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
<html>
	<head>
		<title>SohoCalendar Demo</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Label id="Label2" runat="server">PopUp calendar (MM/dd/yyyy):</asp:Label><br>
			<soho:SohoCalendar id="SohoCalendar1" runat="server" TemplatePath="sohocalendar" DisplayType="PopUp"></soho:SohoCalendar><br>
			<asp:ListBox id="ListBox1" runat="server" Width="400px" Rows="4"></asp:ListBox><br><br>
			<asp:Label id="Label4" runat="server">Inline calendar with time (dd.MM.yyyy HH:mm):</asp:Label><br>
			<soho:SohoCalendar id="SohoCalendar2" runat="server" TemplatePath="sohocalendar" DisplayType="Inline"
				HeaderType="comboboxes" YearRange="[2000,2040]" FirstDayOfWeek="Monday" ShowTime="true"
				DateFormat="dd.MM.yyyy HH:mm"></soho:SohoCalendar><br>
			<asp:ListBox id="ListBox2" runat="server" Width="400px" Rows="4"></asp:ListBox><br><br>
			IFrame calendar:<br>
			<soho:SohoCalendar id="SohoCalendar3" runat="server" TemplatePath="sohocalendar" DisplayType="IFrame"
				Opacity="90"></soho:SohoCalendar><br>
			<asp:Button id="Button1" runat="server" Text="Submit"></asp:Button>
		</form>
	</body>
</html>
