using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using MySqlConnector;

/// <summary>
/// Carries the sign-up form's values and reaches the users, countries, states and cities in MariaDB.
/// </summary>
public class AuditionBuilderProperty
{
    public string user_name, password, email_id, seq_que, seq_ans, first_name, last_name;
    public DateTime dob;
    public string gender, address, country_name, state_name, city_name, user_role, pincode, ph_no, profile_image;

    public DataTable GetCountries()
    {
        return Select("SELECT country_id, country_name FROM country ORDER BY country_name");
    }

    public DataTable GetStateByCountry(string country_name)
    {
        return Select("SELECT s.state_id, s.state_name FROM state s JOIN country c ON c.country_id = s.country_id"
            + " WHERE c.country_name = @country_name ORDER BY s.state_name", "@country_name", country_name);
    }

    public DataTable GetCitiesbyState(string state_name)
    {
        return Select("SELECT c.city_id, c.city_name FROM city c JOIN state s ON s.state_id = c.state_id"
            + " WHERE s.state_name = @state_name ORDER BY c.city_name", "@state_name", state_name);
    }

    public DataTable CheckUserName(AuditionBuilderProperty AP)
    {
        return Select("SELECT user_id, user_name FROM users WHERE user_name = @user_name", "@user_name", AP.user_name);
    }

    /// <summary>
    /// Stores every value of AP, one column each, as a new user and returns its user_id.
    /// </summary>
    public DataTable RegisterUser(AuditionBuilderProperty AP)
    {
        List<string> columns = new List<string>();
        List<object> parameters = new List<object>();
        foreach (FieldInfo field in typeof(AuditionBuilderProperty).GetFields())
        {
            columns.Add(field.Name);
            parameters.Add("@" + field.Name);
            parameters.Add(field.GetValue(AP));
        }
        return Select("INSERT INTO users (" + string.Join(", ", columns) + ") VALUES (@" + string.Join(", @", columns) + ");"
            + " SELECT LAST_INSERT_ID() AS user_id", parameters.ToArray());
    }

    /// <summary>
    /// Runs sql with its parameters given as name, value pairs and returns the rows it reads.
    /// </summary>
    private static DataTable Select(string sql, params object[] parameters)
    {
        DataTable dt = new DataTable();
        using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["AuditionBuilder"].ConnectionString))
        using (MySqlCommand cmd = new MySqlCommand(sql, con))
        {
            for (int i = 0; i < parameters.Length; i += 2)
            {
                cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
            }
            new MySqlDataAdapter(cmd).Fill(dt);
        }
        return dt;
    }
}
