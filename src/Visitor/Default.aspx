<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Visitor_Default" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<!DOCTYPE html>
<title>Talent Registration</title>
<form id="form1" runat="server">
<p>User Name <asp:TextBox ID="txtuname" runat="server" AutoPostBack="true" OnTextChanged="txtuname_TextChanged" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtuname" ErrorMessage="*" /></p>
<p>Password <asp:TextBox ID="txtpwd" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtpwd" ErrorMessage="*" /></p>
<p>Confirm Password <asp:TextBox ID="txtcnf" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtcnf" ErrorMessage="*" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtcnf" ControlToCompare="txtpwd" ErrorMessage="Passwords differ" /></p>
<p>Email <asp:TextBox ID="txtemail" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtemail" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtemail" ErrorMessage="Invalid email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></p>
<p>Security Question <asp:DropDownList ID="drpsecq" runat="server">
<asp:ListItem>What is your pet's name?</asp:ListItem>
<asp:ListItem>Which city were you born in?</asp:ListItem>
</asp:DropDownList></p>
<p>Answer <asp:TextBox ID="txtans" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtans" ErrorMessage="*" /></p>
<p>First Name <asp:TextBox ID="txtfname" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtfname" ErrorMessage="*" /></p>
<p>Last Name <asp:TextBox ID="txtlname" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txtlname" ErrorMessage="*" /></p>
<p>Date of Birth <asp:TextBox ID="txtdate" runat="server" />
<cc1:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtdate" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="txtdate" ErrorMessage="*" /></p>
<asp:RadioButtonList ID="radiogender" runat="server">
<asp:ListItem Selected="True">Male</asp:ListItem>
<asp:ListItem>Female</asp:ListItem>
</asp:RadioButtonList>
<p>Address <asp:TextBox ID="txtaddr" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="txtaddr" ErrorMessage="*" /></p>
<p><asp:DropDownList ID="drpcountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpcountry_SelectedIndexChanged" />
<asp:DropDownList ID="drpstate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpstate_SelectedIndexChanged" />
<asp:DropDownList ID="drpcity" runat="server" /></p>
<p>Pincode <asp:TextBox ID="txtpin" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="txtpin" ErrorMessage="*" /></p>
<p>Mobile <asp:TextBox ID="txtmob" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="txtmob" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtmob" ErrorMessage="10 digits" ValidationExpression="\d{10}" /></p>
<p>Photo <asp:FileUpload ID="FileUpload1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator12" runat="server" ControlToValidate="FileUpload1" ErrorMessage="*" /></p>
<p><asp:CheckBox ID="CheckBox1" runat="server" Text="I accept the terms and conditions" /></p>
<asp:Button ID="txtreg" runat="server" Text="Register" OnClick="txtreg_Click" />
<asp:Button ID="txtcan" runat="server" Text="Cancel" OnClick="txtcan_Click" CausesValidation="false" />
</form>
