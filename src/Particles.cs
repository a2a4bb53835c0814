using UnityEngine;

public class Particles : MonoBehaviour {

    ParticleSystem partSys;
    bool free;
    public Vector3 savePos;
    // Использование инициализации для первого фрейма
    void Start()
    {
        partSys = GetComponent<ParticleSystem>();
    }

    // Метод Update вызывается один раз за кадр
    void Update()
    {
        // Removes its object once the system stops playing, so each effect cleans itself up.
        if (!partSys.isPlaying)
        {
            Destroy(gameObject);
        }
    }
    public void StartPlay(Vector3 position)
    {
    }
}
