/*
 * Consent panel whose body shows until the player accepts, with acceptance stored in PlayerPrefs
 * under "PrivacyPolicy". Accepting removes the object, declining quits the application, and a
 * Button on the same object opens the policy URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicy : MonoBehaviour
{
    [SerializeField]
    private GameObject body;

    private Button btnRead;

    [SerializeField]
    private Button btnAccept;

    [SerializeField]
    private Button btnDecline;

    [SerializeField]
    private string urlPolicy = "http://";

    private void Awake()
    {
        // GetInt returns 0 for a missing key, so the body shows on first launch.
        if (body)
            body.SetActive(PlayerPrefs.GetInt("PrivacyPolicy") == 0);
        btnRead = GetComponent<Button>();
        if (btnRead)
            btnRead.onClick.AddListener(Btn_ReadPolicy_Click);
        if (btnAccept)
            btnAccept.onClick.AddListener(() => { Btn_Accept_Click(true); });
        if (btnDecline)
            btnDecline.onClick.AddListener(() => { Btn_Accept_Click(false); });
    }

    public void Btn_Accept_Click(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("PrivacyPolicy", 1);
            // Destroys the whole object; the stored 1 keeps the body hidden on later launches.
            Destroy(gameObject);
        }
        else
            Application.Quit();
    }

    public void Btn_ReadPolicy_Click()
    {
        Application.OpenURL(urlPolicy);
    }
}
