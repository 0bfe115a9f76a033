/// <summary>
/// Хранит данные ученного, от которого зависит добыча групп ресурсов
/// </summary>
public class ScientistsData
{
	// Кол-во очков ресурса, которое копит группа
	public float points;
	public int numberOfScientists = 1;
	// Время в секундах, которое ученый будет накапливать очки
	public float time = 7f;
	// Признак того, что группа разблокирована и очки улучшений за неё
	// в данный момент пассивно накапливаются
	public bool unlockingIsInProgress = true;
}
