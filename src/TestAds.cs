/*
 * Shows a loading panel while two load callbacks come in, one from GBNHZinit and one from
 * LANRIDORCloud. Each callback appends a status line to charText. The cloud callback also lists
 * the rows of the "characters" sheet of bookId. Listeners are added in OnEnable and removed in
 * OnDisable, so callbacks only arrive while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour
{
    [SerializeField] private GameObject loadingPanel;
    [SerializeField] private Text charText;
    [SerializeField] private string bookId;

    private bool adsLoaded;
    private bool balanceLoaded;

    private void Start()
    {
        // Start runs after OnEnable, and this assignment replaces any text already in charText.
        charText.text = "Загрузка данных..\n";
    }

    private void OnEnable()
    {
        loadingPanel.SetActive(true);
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
        LANRIDORCloud.AddOnLoadListener(OnLoad);
    }

    private void OnDisable()
    {
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
        LANRIDORCloud.RemoveOnLoadListener(OnLoad);
    }

    private void OnAdsLoad(bool ok)
    {
        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;
        // The ads callback hides the panel whether or not the cloud data has arrived.
        loadingPanel.SetActive(false);
    }

    private void OnLoad(string id, bool succsess)
    {
        // Callbacks for any other id are ignored.
        if (id == bookId)
        {
            CharInfo[] chars = LANRIDORCloud.ReadSheet<CharInfo>(bookId, "characters");
            if (chars != null)
            {
                // The success flag only chooses the status wording. The rows are listed either
                // way.
                charText.text += succsess ? "Облако доступно" + "\n" + "Загружены данные из <b>облака</b>" + "\n" :
                    "<color=red>Облако недоступно</color>" + "\n" + "Загружены данные из <b>файла</b>" + "\n";

                for (int i = 0; i < chars.Length; i++)
                {
                    // Each row reads "index - name (age) health", with health coloured red through
                    // rich text.
                    charText.text += i + " - " + chars[i].name + " (" + chars[i].age + ") <color=red>" + chars[i].health + "</color>" + "\n";
                }
            }
            else
            {
                charText.text += succsess ? "Облако доступно" + "\n" + "Данных нет" + "\n" :
                    "<color=red>Облако недоступно</color>" + "\n" + "Данных в файле нет" + "\n";
            }
            balanceLoaded = true;
            // The cloud callback hides the panel only if the ads callback has already run.
            if (adsLoaded) loadingPanel.SetActive(false);
        }
    }

    public void Restart()
    {
        loadingPanel.SetActive(true);
        // Loads build index 0. The panel stays visible until the new scene replaces it.
        SceneManager.LoadScene(0);
    }

    public void Reward()
    {
        charText.text = "Reward\n";
    }

    [System.Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }
}
