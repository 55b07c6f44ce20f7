using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DontDestroy : MonoBehaviour

{

    // Start is called before the first frame update

    void Start()

    {

        // The count includes this object, so more than one means a copy from an earlier scene
        // already exists.
        if(GameObject.FindGameObjectsWithTag("music").Length > 1)

        {

            Destroy(this.gameObject);

        }

        DontDestroyOnLoad(this.gameObject);

    }



    // Update is called once per frame

    void Update()

    {

        

    }

}
