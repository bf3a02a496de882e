using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// Scatters asteroid prefabs in a ring around this object and anchors four of them for the
/// solar-system controller.
/// </summary>
public class Asteroids : MonoBehaviour
{
//создание матерей для поясов астеройдне

    public Transform Sun;
    public float Radius;
    private Vector3 newpos;
    public List<GameObject> AllChild;
    private float angle = 360;
    public int count;
    public GameObject[] AsteroidPrefabs;
    private Vector3 point;
    public SolarSystemController Ctrl;
    

    private void Start()
    {
        // 360 degrees to radians, about 6.283; this is why angle must not be converted twice.
        angle = angle * Mathf.Deg2Rad; //делаем круг
        Create();
    }

    private void Update()
    {
        transform.Rotate(Vector3.up*Time.deltaTime*3); // вращаем для единничного эфектов
    }

    void Create()
    {
        // Starts at 1, so only count-1 asteroids are made and the angle 0 slot stays empty.
        for (int i = 1; i < count; i++)
        {
            GameObject newPrefab; // выбираем префаб для размещения
            // Slots 4, 6, 8 and 10 always use the first prefab, so the anchored objects look
            // alike.
            if (i != 4 && i != 6 && i != 8 && i != 10)
            {
                newPrefab = AsteroidPrefabs[Random.Range(0, AsteroidPrefabs.Length)];
            }
            else
            {
                newPrefab = AsteroidPrefabs[0];
            }

            point = transform.position;
            newpos.x = transform.position.x +       // создаем позицию за кругом и высшую точку Солнца + добавляем радиус 
                       Random.Range(-30, 30) +      // для единобразия поставил рандомные числа по кругу
                       Mathf.Sin(angle / count * i) * Radius;
            newpos.z = transform.position.z +
                       Random.Range(-30, 30) +
                       Mathf.Cos(angle / count * i) * Radius;
            newpos.y = Sun.position.y + Random.Range(0, 25);
            var newAsteroid = Instantiate(newPrefab, newpos, Quaternion.identity); // создаем объект
            AllChild.Add(newAsteroid);
            newAsteroid.AddComponent<Asteroid>(); // добавляем скрипт для крутеля
            newAsteroid.transform.parent = gameObject.transform;
            // Ctrl.AllObject needs at least 19 entries; count must exceed 10 for all four anchors
            // to be set.
            switch (i) // подставляе имя на якоря чтоб их выделяла и было понятно где это находится
            {
                case 4:
                    Ctrl.AllObject[15].ThisTransform = newAsteroid.transform;
                    break;
                case 6:
                    Ctrl.AllObject[16].ThisTransform = newAsteroid.transform;
                    break;
                case 8:
                    Ctrl.AllObject[17].ThisTransform = newAsteroid.transform;
                    break;
                case 10:
                    Ctrl.AllObject[18].ThisTransform = newAsteroid.transform;
                    break;
            }
        }
    }
}
