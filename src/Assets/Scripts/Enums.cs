//Тип машины: колёсная или гусеничная
public enum TypeCar
{
	Car,
	Tank
}

//Класс машины
public enum ClassCar
{
	Lender,
	Truck
}

//Тип груза (MissionPoint: 0..5 по порядку)
public enum TypeGryz
{
	Lesopoval,
	Fuel,
	IceBox,
	Coal,
	Rocket,
	Chemical_box
}

//Тип покрытия: грязь или лёд
public enum TypeGryaz
{
	Gryaz,
	Ice
}

//Чья машина в мультиплеере
public enum StateMP
{
	MyPlayer,
	OtherPlayer
}
