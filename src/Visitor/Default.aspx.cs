/*
 * A sign-up page that registers a user with the role "Talent". On the first request it fills the
 * country list and puts placeholder items in the state and city lists. Changing the country
 * reloads the states, and changing the state reloads the cities. The register click checks the
 * terms box, the uploaded file, the date, the image content and whether the username is taken. It
 * then saves the image under a new name and stores the user through the shared AP object.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Visitor_Default : System.Web.UI.Page
{
    protected TextBox txtuname;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox txtpwd;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox txtcnf;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected CompareValidator CompareValidator1;
    protected TextBox txtemail;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected DropDownList drpsecq;
    protected TextBox txtans;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected TextBox txtfname;
    protected RequiredFieldValidator RequiredFieldValidator6;
    protected TextBox txtlname;
    protected RequiredFieldValidator RequiredFieldValidator7;
    protected TextBox txtdate;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected RequiredFieldValidator RequiredFieldValidator8;
    protected RadioButtonList radiogender;
    protected TextBox txtaddr;
    protected RequiredFieldValidator RequiredFieldValidator9;
    protected DropDownList drpcountry;
    protected DropDownList drpstate;
    protected DropDownList drpcity;
    protected TextBox txtpin;
    protected RequiredFieldValidator RequiredFieldValidator10;
    protected TextBox txtmob;
    protected RequiredFieldValidator RequiredFieldValidator11;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected FileUpload FileUpload1;
    protected RequiredFieldValidator RequiredFieldValidator12;
    protected CheckBox CheckBox1;
    protected Button txtreg;
    protected Button txtcan;

    /// <summary>
    /// Holds both the values of the user being registered and the data calls; txtreg_Click copies
    /// the form into its properties and passes this same object to CheckUserName and RegisterUser.
    /// </summary>
    private AuditionBuilderProperty AP = new AuditionBuilderProperty();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The lists are filled only on the first request; on a postback they come back from view
        // state, and filling them again would add duplicate items and reset the selection.
        if (!IsPostBack)
        {
            FillCountryList();
            FillState();
            FillCity();
        }

    }

    /// <summary>
    /// Until a state is chosen, the city list holds only this placeholder with value "0";
    /// FillCitybyState later binds the cities and inserts the same placeholder at index 0.
    /// </summary>
    private void FillCity()
    {
        ListItem LI = new ListItem();
        LI.Text = "Select City";
        LI.Value = "0";
        drpcity.Items.Insert(0, LI);
    }

    private void FillState()
    {
        ListItem LI = new ListItem();
        LI.Text = "Select State";
        LI.Value = "0";
        drpstate.Items.Insert(0, LI);
    }
    /// <summary>
    /// The placeholder is inserted after DataBind because binding replaces every item in the list.
    /// </summary>
    public void FillCountryList()
    {
        drpcountry.DataSource = AP.GetCountries();
        drpcountry.DataTextField = "country_name";
        drpcountry.DataValueField = "country_id";
        drpcountry.DataBind();

        ListItem LI = new ListItem();
        LI.Text = "Select Country";
        LI.Value = "0";
        drpcountry.Items.Insert(0, LI);
    }

    public void FillStatebyCountry()
    {
        // States are looked up by the country's display text, not by its country_id value.
        drpstate.DataSource = AP.GetStateByCountry(drpcountry.SelectedItem.Text);
        drpstate.DataTextField = "state_name";
        drpstate.DataValueField = "state_id";
        drpstate.DataBind();
        ListItem LI = new ListItem();
        LI.Text = "Select State";
        LI.Value = "0";
        drpstate.Items.Insert(0, LI);
    }

    public void FillCitybyState()
    {
        // Cities are looked up by the state's display text, not by its state_id value.
        drpcity.DataSource = AP.GetCitiesbyState(drpstate.SelectedItem.Text);
        drpcity.DataTextField = "city_name";
        drpcity.DataValueField = "city_id";
        drpcity.DataBind();

        ListItem LI = new ListItem();
        LI.Text = "Select City";
        LI.Value = "0";
        drpcity.Items.Insert(0, LI);
    }

    protected void txtreg_Click(object sender, EventArgs e)
    {
        // Placeholders are recognised by their text, which must match the literals the fill
        // methods insert; if one literal changes without the other, a placeholder passes as a real
        // choice.
        if (drpcountry.SelectedItem.Text == "Select Country" || drpstate.SelectedItem.Text == "Select State" || drpcity.SelectedItem.Text == "Select City")
        {
            Response.Write("<script javascript>alert('Select Correct Country,State or City');</script>");
            return;
        }
        if(CheckBox1.Checked==true)
       {

        // If the terms box is checked but no file was posted, the method ends without writing any
        // message.
        if (FileUpload1.HasFile)
        {
            AP.user_name = txtuname.Text;
            AP.password = txtpwd.Text;
            AP.email_id = txtemail.Text;
            AP.seq_que = drpsecq.SelectedItem.Text;
            AP.seq_ans = txtans.Text;
            AP.first_name = txtfname.Text;
            AP.last_name = txtlname.Text;
            // The date is parsed with the current culture; a text that is not a date is refused.
            if (!DateTime.TryParse(txtdate.Text, out AP.dob))
            {
                Response.Write("<script javascript>alert('Enter a valid date of birth');</script>");
                return;
            }
            AP.gender = radiogender.SelectedItem.Text;
            AP.address = txtaddr.Text;
            AP.country_name = drpcountry.SelectedItem.Text;
            AP.state_name = drpstate.SelectedItem.Text;
            AP.city_name = drpcity.SelectedItem.Text;
            AP.user_role="Talent";
            AP.pincode = txtpin.Text;
            AP.ph_no = txtmob.Text;

            // The extension comes from the file's bytes, not from its name; null means the content
            // could not be decoded as an image.
            string extension = GetImageExtension(FileUpload1.PostedFile.InputStream);
            if (extension == null)
            {
                Response.Write("<script javascript>alert('Select a valid image file');</script>");
                return;
            }
            // The lookup runs after AP.user_name is set from the form, so it checks the name being
            // registered.
            if(AP.CheckUserName(AP).Rows .Count>0)
            {
                Response.Write("<script javascript>alert('Username Already Exist');</script>");
                return;
            }
            // The GUID prefix keeps names from different uploads apart; an upload "photo.PNG"
            // decoded as PNG becomes the GUID followed by "photo.png".
            string filename = Guid.NewGuid() + System.IO.Path.GetFileNameWithoutExtension(FileUpload1.PostedFile.FileName) + extension;
            FileUpload1.SaveAs(Server.MapPath("../images/user/" + filename));

            // This stored path is the same relative string that was mapped for SaveAs above.
            AP.profile_image = "../images/user/" + filename;
            AP.RegisterUser(AP);
            // alert returns undefined, so the redirect runs once the dialog is closed.
            Response.Write("<script javascript>var r=alert('You have Successfully Registered');"
                    + "if (r==undefined){window.location='auditionbuilder.aspx';}"
                    + "</script>");
        }
        }
        else
        {
            Response.Write("<script javascript>alert('Accept terms and condition of AuditionBuilder');</script>");
        }

    }

   
    /// <summary>
    /// Decodes with validation on and embedded colour management off, then finds the installed
    /// decoder whose FormatID matches the image's raw format. Its FilenameExtension is a
    /// semicolon-separated list; for example, "*.PNG" gives ".png" once the '*' is trimmed and the
    /// text is lowercased.
    /// </summary>
    private static string GetImageExtension(System.IO.Stream stream)
    {
        try
        {
            using (System.Drawing.Image img = System.Drawing.Image.FromStream(stream, false, true))
            {
                foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
                {
                    if (codec.FormatID == img.RawFormat.Guid)
                    {
                        return codec.FilenameExtension.Split(';')[0].TrimStart('*').ToLowerInvariant();
                    }
                }
            }
        }
        catch (ArgumentException)
        {
        }
        finally
        {
            // Rewinding in finally resets the stream to its start in every outcome, so later reads
            // of the upload begin at the first byte.
            stream.Position = 0;
        }
        // Reached when decoding throws ArgumentException or when no installed decoder matches the
        // format.
        return null;
    }

    protected void drpcountry_SelectedIndexChanged(object sender, EventArgs e)
    {
       FillStatebyCountry();
    }
    protected void drpstate_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillCitybyState();

    }
    /// <summary>
    /// Clears the text boxes and the terms box; the dropdowns, the gender choice and the file input
    /// keep their values.
    /// </summary>
    protected void txtcan_Click(object sender, EventArgs e)
    {
        txtaddr.Text="";
        txtans.Text="";
        txtcnf.Text="";
        txtdate.Text="";
        txtemail.Text="";
        txtfname.Text="";
        txtlname.Text="";
        txtmob.Text="";
        txtpin.Text="";
        txtpwd.Text="";
        txtuname.Text="";
        CheckBox1.Checked = false;
    }
    protected void txtuname_TextChanged(object sender, EventArgs e)
    {
        AP.user_name = txtuname.Text;
        // An empty name is also sent to the lookup. The box turns red if the name is taken and
        // green if it is free, and focus returns to it in both cases.
        if (AP.CheckUserName(AP).Rows.Count > 0)
        {
            txtuname.BackColor = System.Drawing.Color.Red;
            txtuname.ForeColor = System.Drawing.Color.White;
            txtuname.Focus();
        }
        else
        {
            txtuname.BackColor = System.Drawing.Color.Green;
            txtuname.ForeColor = System.Drawing.Color.White;
            txtuname.Focus();
        }
    }
}
