namespace BusinessLogic.Mobile.Interface
{
    //实体接口，所有实体类都实现它
    public interface IEntity
    {
    }
}
