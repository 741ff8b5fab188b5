using UnityEngine;

//エンディング
public class Ending : MonoBehaviour
{
    // Start is called before the first frame update
void Start()
{

}

void Update()
{

}
}
