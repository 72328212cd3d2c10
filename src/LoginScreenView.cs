using UnityEngine;

/// <summary>
/// Login form. It hands the typed name and password to the view model before the Login command,
/// and shows errors through errorMessage.
/// </summary>
public class LoginScreenView : LoginScreenViewViewBase
{
    public UIInput username;
    public UIInput password;
    public UILabel errorLabel;

    public override void errorMessageChanged(string value)
    {
        base.errorMessageChanged(value);
        errorLabel.text = value;
    }

    public override void ExecuteLogin()
    {
        LoginScreen.username = username.value;
        LoginScreen.password = password.value;
        base.ExecuteLogin();
    }
}
